/*
 * Localized text for WPF: each TranslationData reads its Value from TranslationManager.Instance by
 * key and raises PropertyChanged("Value") whenever the manager's LanguageChanged event fires, so
 * bound targets re-read it in the new language. LanguageChangedEventManager carries that event
 * through WPF's weak-event system, so the manager keeps no strong reference to any
 * TranslationData. It subscribes to the manager's event when listening starts and forwards each
 * raise with DeliverEvent to ReceiveWeakEvent. Callers should Dispose a TranslationData to
 * unregister it and drop its subscribers. CultureAwareBinding and CurrentUICultureExtension supply
 * bindings tied to the thread's culture.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Ralbevel.Localization
{
    /// <summary>
    /// Wraps one translation key as a bindable object whose Value follows the active language of
    /// TranslationManager.Instance.
    /// </summary>
    public class TranslationData : IWeakEventListener, INotifyPropertyChanged, IDisposable
    {
        private string key;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TranslationData(string key)
        {
            this.key = key;
            // Registration goes through the weak event manager, so this object can still be
            // collected while registered; Dispose removes the registration.
            LanguageChangedEventManager.AddListener(TranslationManager.Instance, this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unregistering first stops further language notifications from reaching this
                // object before its handlers are stripped.
                LanguageChangedEventManager.RemoveListener(TranslationManager.Instance, this);
                if (propertyChanged != null)
                {   
                    // Each handler in the invocation list is removed one at a time, leaving
                    // propertyChanged empty so subscribers are no longer referenced.
                    Delegate[] evtHandlers = propertyChanged.GetInvocationList();
                    for (int i = 0; i < evtHandlers.Length; i++)
                    {
                        PropertyChangedEventHandler evtHandler = (PropertyChangedEventHandler)evtHandlers[i];
                        PropertyChanged -= evtHandler;
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public object Value
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Nothing is cached, so each read translates the key again; after a language
                // change the rebound target gets the new text.
                return TranslationManager.Instance.Translate(key);
            }
            // Assigned values are discarded; the result always comes from the key.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // Only deliveries from LanguageChangedEventManager are handled and reported as
            // handled; any other manager type gets false.
            if (managerType == typeof (LanguageChangedEventManager)) 
                {
                    OnLanguageChanged(sender, e);
                    return true;
                }
            return false;
        }

        private PropertyChangedEventHandler propertyChanged;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnLanguageChanged(object sender, EventArgs e)
        {
            if (propertyChanged != null)
            {
                // The name "Value" must match the property above, or bindings would not know which
                // property to refresh.
                propertyChanged(this, new PropertyChangedEventArgs("Value"));
            }
        }


        public event PropertyChangedEventHandler PropertyChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                PropertyChangedEventHandler previous;
                PropertyChangedEventHandler updated;
                // Lock-free update: the current delegate is read, a combined delegate is built,
                // and CompareExchange stores it only if the field is unchanged.
                PropertyChangedEventHandler current = this.propertyChanged;
                do
                {
                    previous = current;
                    updated = (PropertyChangedEventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChanged, updated, previous);
                } while (current != previous);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                PropertyChangedEventHandler previous;
                PropertyChangedEventHandler updated;
                PropertyChangedEventHandler current = this.propertyChanged;
                do
                {
                    previous = current;
                    // Same compare-and-swap retry as add, but with Delegate.Remove dropping the
                    // given handler.
                    updated = (PropertyChangedEventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChanged, updated, previous);
                } while (current != previous);
            }
        }
    }

}
namespace Ralbevel.Localization
{
    public class LanguageChangedEventManager : WeakEventManager
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddListener(TranslationManager source, IWeakEventListener listener)
        {
            // All listeners go through the single manager instance returned by CurrentManager.
            CurrentManager.ProtectedAddListener(source, listener);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RemoveListener(TranslationManager source, IWeakEventListener listener)
        {
            CurrentManager.ProtectedRemoveListener(source, listener);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnLanguageChanged(object sender, EventArgs e)
        {
            DeliverEvent(sender, e);
        }

        /// <summary>
        /// Invoked by WeakEventManager for a source, attaching OnLanguageChanged to that
        /// TranslationManager's LanguageChanged event.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void StartListening(object source)
        {
            ((TranslationManager)source).LanguageChanged += new EventHandler(OnLanguageChanged);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void StopListening(object source)
        {
            ((TranslationManager)source).LanguageChanged -= OnLanguageChanged;
        }

        private static LanguageChangedEventManager CurrentManager
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                Type managerType = typeof(LanguageChangedEventManager);
                // Finds the manager registered for this type, creating and registering one on
                // first use so later calls share it.
                LanguageChangedEventManager manager = (LanguageChangedEventManager)WeakEventManager.GetCurrentManager(managerType);
                if (manager == null)
                {
                    manager = new LanguageChangedEventManager();
                    WeakEventManager.SetCurrentManager(managerType, manager);
                }
                return manager;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LanguageChangedEventManager()
        {
        }
    }
}


namespace Ralbevel.Localization
{
/// <summary>
    /// Binding that will notify if the connected culture will change. Use a
    /// reference to this in a markup extension and don't use an ordinary 
    /// binding class.
    /// </summary>
    public class CultureAwareBinding : Binding
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CultureAwareBinding()
        {
            // The parameterless form captures CurrentUICulture once, at construction; later
            // culture changes do not update this binding.
            this.ConverterCulture = CultureInfo.CurrentUICulture;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CultureAwareBinding(string path)
            : base(path)
        {
            // The path form captures CurrentCulture, not CurrentUICulture, also only at
            // construction.
            this.ConverterCulture = CultureInfo.CurrentCulture;
        }
    }
}


namespace Ralbevel.Localization
{
    /// <summary>
    /// A markup extension that provides a binding to the current UI culture
    /// of the current thread.
    /// </summary>
    public class CurrentUICultureExtension : MarkupExtension
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CurrentUICultureExtension()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // The path names the CurrentUICulture property of Thread, and the source is the thread
            // that evaluates the markup.
            Binding binding = new Binding("CurrentUICulture");
            binding.Source = Thread.CurrentThread;
            // The binding resolves itself against the target described by serviceProvider, so the
            // extension yields whatever Binding.ProvideValue returns.
            return binding.ProvideValue(serviceProvider);
        }
    }
}
