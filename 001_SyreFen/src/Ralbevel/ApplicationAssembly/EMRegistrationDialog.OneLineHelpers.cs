/*
 * Provides the registration dialog's enum of registration types and a set of internal static
 * one-line helpers, each forwarding a single call or property access to WPF, file, clipboard, web,
 * regex, XML, tracing or registration objects. The helpers keep no state and do not depend on one
 * another. Each returns exactly what the wrapped member returns and lets its exceptions pass
 * through, so null arguments fail at the wrapped call.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Input;

using System.Diagnostics;

using System.IO;
using System.Net;
using System.Xml;
using System.Text.RegularExpressions;

using EMApplication.EMAssemblyProperties;
using EMApplication.EMAssemblyDialogs;

using Ralbevel.ApplicationUtils;
using Ralbevel.Registration.RegSys;
using Ralbevel.Registration.RegSys4;

namespace Ralbevel.ApplicationAssembly
{
    /// <summary>
    /// Interaction logic for EMRegistrationDialog.xaml
    /// </summary>
    public partial class EMRegistrationDialog : System.Windows.Window
    {
        #region enums ...................................................................
        /// <summary>
        /// The members have explicit numbers, so casts to and from int always give -1, 0, 1 and 2,
        /// even if the members are reordered.
        /// </summary>
        private enum RegistrationType
        {
            e_NOT_DEFINED       = -1,
            e_FREE_VERSION      = 0,
            e_FULL_WITH_DEMO    = 1,
            e_FULL_WITHOUT_DEMO = 2
        }
		#endregion enums

        #region helpers .....................................................................
        internal static Process StartProcess(string fileName)
        {
            // When the file is handled by an already running process, Process.Start can return
            // null instead of a Process, so callers must check the result.
            return Process.Start(fileName);
        }

        internal static bool IsValidPath(string path)
        {
            return StringExtensionsClass.IsValidPath(path);
        }

        internal static bool FileExists(string path)
        {
            // File.Exists returns false rather than throwing for null, empty or malformed paths,
            // or when access is denied.
            return File.Exists(path);
        }

        internal static IDataObject GetClipboardData()
        {
            // WPF clipboard access must run on an STA thread such as the UI thread.
            return Clipboard.GetDataObject();
        }

        internal static bool IsDataPresent(IDataObject data, string format)
        {
            return data.GetDataPresent(format);
        }

        internal static object GetData(IDataObject data, string format)
        {
            // GetData can return null when the format is absent, so IsDataPresent is the check to
            // make first.
            return data.GetData(format);
        }

        internal static string ConcatStrings(string first, string second, string third, string fourth)
        {
            // string.Concat treats null as empty, so ("a", null, "b", "c") gives "abc".
            return string.Concat(first, second, third, fourth);
        }

        internal static string ConcatStrings(string first, string second)
        {
            return string.Concat(first, second);
        }

        internal static string ConcatStrings(string[] values)
        {
            return string.Concat(values);
        }

        internal static WebHeaderCollection GetHeaders(WebClient client)
        {
            // This is the client's own header collection, so headers added to it through AddHeader
            // go out with the client's next request.
            return client.Headers;
        }

        internal static void AddHeader(NameValueCollection headers, string name, string value)
        {
            // WebHeaderCollection rejects restricted header names with an ArgumentException, and
            // adding an existing name joins the values with a comma.
            headers.Add(name, value);
        }

        internal static Stream OpenRead(WebClient client, string address)
        {
            // The caller owns the returned stream and must dispose it; network or HTTP failures
            // surface as WebException.
            return client.OpenRead(address);
        }

        internal static string ReadToEnd(TextReader reader)
        {
            return reader.ReadToEnd();
        }

        internal static TraceSource GetTracer(AppHelper helper)
        {
            return helper.Tracer;
        }

        internal static void TraceEvent(TraceSource tracer, TraceEventType eventType, int id, string message)
        {
            // The event is written only if the source's switch lets this event type through, so a
            // trace that never appears may be filtered rather than skipped.
            tracer.TraceEvent(eventType, id, message);
        }

        internal static void SetOverrideCursor(Cursor cursor)
        {
            // Passing null clears the override and restores each element's own cursor; a wait
            // cursor stays over the whole application until then.
            Mouse.OverrideCursor = cursor;
        }

        internal static Cursor GetWaitCursor()
        {
            return Cursors.Wait;
        }

        internal static string GetText(TextBox textBox)
        {
            return textBox.Text;
        }

        internal static void SetImageSource(System.Windows.Controls.Image image, ImageSource source)
        {
            image.Source = source;
        }

        internal static bool IsMatch(string input, string pattern, RegexOptions options)
        {
            // The static Regex.IsMatch keeps compiled patterns in a shared cache, so repeated
            // checks with the same pattern are cheap.
            return Regex.IsMatch(input, pattern, options);
        }

        internal static object PreRegisterSerial(Ralbevel.Registration.RegSys4.RegSys4 regSys, string serial, string parameter)
        {
            return regSys.PreRegisterSerial(serial, parameter);
        }

        internal static bool Contains(string text, string value)
        {
            // Contains uses an ordinal, case-sensitive comparison.
            return text.Contains(value);
        }

        internal static string Replace(string text, string oldValue, string newValue)
        {
            // Every occurrence is replaced, and an empty oldValue throws ArgumentException.
            return text.Replace(oldValue, newValue);
        }

        internal static object RegisterSerial(Ralbevel.Registration.RegSys4.RegSys4 regSys, string serial)
        {
            return regSys.RegisterSerial(serial);
        }

        internal static void SetAccessText(AccessText accessText, string text)
        {
            accessText.Text = text;
        }

        internal static Ralbevel.Registration.RegSys.RegSys.KeyType RegisterSerialKey(Ralbevel.Registration.RegSys.RegSys regSys, string serial)
        {
            // The RegSys method is lower-case registerSerial and returns a KeyType, while the
            // RegSys4 wrappers above return object.
            return regSys.registerSerial(serial);
        }

        internal static void SetRegistryString(AppHelper helper, string key, string name, string value)
        {
            helper.SetRegistryString(key, name, value);
        }

        internal static object GetDataContext(FrameworkElement element)
        {
            return element.DataContext;
        }

        internal static int GetCount(Collection<AddonCollection.AddonEntry> collection)
        {
            return collection.Count;
        }

        internal static string Format(string format, object[] args)
        {
            // A placeholder index beyond the array throws FormatException; "{0} of {1}" with {3,
            // 5} gives "3 of 5".
            return string.Format(format, args);
        }

        internal static int GetRemainingDemoDays(Ralbevel.Registration.RegSys.RegSys regSys)
        {
            return regSys.RemainingDemoDays;
        }

        internal static DateTime GetNow()
        {
            // Gives local time, not UTC.
            return DateTime.Now;
        }

        internal static int GetRemainingUpdateDays(Ralbevel.Registration.RegSys.RegSys regSys)
        {
            return regSys.RemainingUpdateDays;
        }

        /// <summary>
        /// Two overloads with the same name, chosen by the static type of the registration object
        /// passed.
        /// </summary>
        internal static object GetNewsXml(Ralbevel.Registration.RegSys4.RegSys4 regSys)
        {
            return regSys.GetNewsXML();
        }

        internal static void ShowWindow(System.Windows.Window window)
        {
            window.Show();
        }

        internal static object GetNewsXml(Ralbevel.Registration.RegSys.RegSys regSys)
        {
            return regSys.GetNewsXML();
        }

        internal static bool IsNullOrWhiteSpace(string text)
        {
            return StringExtensionsClass.IsNullOrWhiteSpace(text);
        }

        internal static XmlNodeType GetNodeType(XmlReader reader)
        {
            return reader.NodeType;
        }

        internal static string GetName(XmlReader reader)
        {
            return reader.Name;
        }

        internal static string ReadElementContentAsString(XmlReader reader)
        {
            // After this call the reader has moved past the end tag, so a following Read would
            // skip the next node.
            return reader.ReadElementContentAsString();
        }

        internal static void SetTag(FrameworkElement element, object tag)
        {
            element.Tag = tag;
        }

        internal static bool ReadNext(XmlReader reader)
        {
            // Returns false once the input is exhausted.
            return reader.Read();
        }

        internal static void CloseReader(XmlReader reader)
        {
            reader.Close();
        }

        internal static object GetTag(FrameworkElement element)
        {
            return element.Tag;
        }

        internal static bool IsKeyDown(Key key)
        {
            // Gives the key's current state, which can differ from the state when an event was
            // raised.
            return Keyboard.IsKeyDown(key);
        }

        internal static Key GetKey(KeyEventArgs e)
        {
            // While Alt is held, Key reports Key.System, and the real key is only in SystemKey.
            return e.Key;
        }

        internal static int GetSelectionStart(TextBox textBox)
        {
            return textBox.SelectionStart;
        }

        internal static bool SetFocus(UIElement element)
        {
            // Returns false when the element cannot take focus, for example if it is hidden or not
            // focusable.
            return element.Focus();
        }

        internal static void SelectText(TextBox textBox, int start, int length)
        {
            // Negative arguments throw ArgumentOutOfRangeException, while a start or length past
            // the text end is cut back to the text length.
            textBox.Select(start, length);
        }

        internal static void SetAdditionalHeader(EMAddonsView view, string header)
        {
            view.SetAdditionalHeader(header);
        }

        internal static void CloseWindow(System.Windows.Window window)
        {
            window.Close();
        }

        internal static void LoadComponent(object component, Uri resourceLocator)
        {
            // The Uri must be relative to the application; the XAML is loaded into the given
            // existing object.
            Application.LoadComponent(component, resourceLocator);
        }

        internal static void AddLoadedHandler(FrameworkElement element, RoutedEventHandler handler)
        {
            // Handlers add up, so calling this twice with the same handler makes it run twice per
            // event.
            element.Loaded += handler;
        }

        internal static void AddClosingHandler(System.Windows.Window window, CancelEventHandler handler)
        {
            // A Closing handler can set Cancel on its arguments to keep the window open.
            window.Closing += handler;
        }

        internal static void AddMouseLeftButtonDownHandler(UIElement element, MouseButtonEventHandler handler)
        {
            element.MouseLeftButtonDown += handler;
        }

        internal static void AddPreviewKeyDownHandler(UIElement element, KeyEventHandler handler)
        {
            // PreviewKeyDown tunnels from the root down, so this handler sees keys before the
            // target's KeyDown and can mark them handled.
            element.PreviewKeyDown += handler;
        }
        #endregion helpers
    }
}
