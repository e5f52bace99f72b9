/*
 * Handles the buttons of a license registration window: requesting a license by email, opening a
 * document, closing, pasting a key from the clipboard, and sending a registration request over
 * HTTP. On the email route, a dialog returns a serial, and a 34-character key taken from it is
 * split on dashes into txtKey1 to txtKey5. BGAFILANKCLMBONMCBNELBKIECHDCGPCAIHG is then called and
 * the fields are locked. When that route's conditions fail, a local file or a fallback target is
 * opened with Process.Start. The registration request reads a server reply, compares it with two
 * fixed strings to choose a message, and ends with DialogResult false on every path.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows;
using Ralbevel.ApplicationUtils;

namespace Ralbevel.ApplicationAssembly 
{
    /// <summary>
    /// Interaktionslogik Für EMRegistrationDialog.xaml
    /// Dialog für die Regsitrierung einer Lizenz
    /// </summary>
    public partial class EMRegistrationDialog : System.Windows.Window 
    {
        private void RequestLicenseByEmail_Click(object sender, RoutedEventArgs e)
        {
            // The email route runs only when the model is version 4, ki() is not null, and the
            // path in HJFEFNJMAJOKNGJMAIBCHEBODKDIADCMDOHB is set and names an existing file;
            // otherwise control drops to the file and link fallback below.
            if (LFFAOGGLMPFOPOKDGCLNECHFCDFDCLPNJLCD == EMREGSYSMODEL.EMRegSysModelVersion4
                && ki() != null
                && HJFEFNJMAJOKNGJMAIBCHEBODKDIADCMDOHB != null
                && File.Exists(HJFEFNJMAJOKNGJMAIBCHEBODKDIADCMDOHB))
            {
                // When this check fails, an error is shown and the method returns, so neither the
                // email dialog nor the fallback runs.
                if (!PKICDMIMGNDKAOOOHPEPIANEGCGFMGJBOFPA())
                {
                    string errorText = Application.Current.FindResource(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(3386)).ToString();
                    // The message dialog's owner comes from ld applied to this field when it is
                    // set, and from kx(this) cast to Window otherwise; the same choice recurs for
                    // every dialog below.
                    if (ODEHNOBEJHJPMNEEMODNKOKLFGHKICDBCCPH != null)
                    {
                        new EMMessageDialog(ld(ODEHNOBEJHJPMNEEMODNKOKLFGHKICDBCCPH), errorText, EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error).ShowDialog();
                    }
                    else
                    {
                        new EMMessageDialog((System.Windows.Window)kx(this), errorText, EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error).ShowDialog();
                    }
                    return;
                }

                // TryFindResource yields null for a missing key instead of throwing, so mailText
                // can be null before the next steps.
                string mailText = (string)Application.Current.TryFindResource(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(3462));
                // The alternative mail text is used only when lb(ki()) converts to 0.
                if (LFFAOGGLMPFOPOKDGCLNECHFCDFDCLPNJLCD == EMREGSYSMODEL.EMRegSysModelVersion4 && (int)lb(ki()) == 0)
                {
                    mailText = (string)Application.Current.TryFindResource(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(3534));
                }
                mailText = mp(kk(), mailText).ToString();

                EMRegistrationEmailDialog emailDialog;
                if (ODEHNOBEJHJPMNEEMODNKOKLFGHKICDBCCPH != null)
                {
                    emailDialog = new EMRegistrationEmailDialog(le(ODEHNOBEJHJPMNEEMODNKOKLFGHKICDBCCPH), LFFAOGGLMPFOPOKDGCLNECHFCDFDCLPNJLCD, mailText, false);
                }
                else
                {
                    emailDialog = new EMRegistrationEmailDialog((System.Windows.Window)kx(this), LFFAOGGLMPFOPOKDGCLNECHFCDFDCLPNJLCD, mailText, false);
                }

                // ShowDialog returns a nullable bool; null or false counts as a cancel and ends
                // the handler with nothing changed.
                bool? result = emailDialog.ShowDialog();
                if (!result.HasValue || !result.Value)
                {
                    return;
                }

                string serial = emailDialog.SERIAL;
                if (serial == null || serial.Length <= 0)
                {
                    return;
                }

                // The first case-insensitive match of the pattern in the serial passes through kr.
                // The result is accepted only if it has exactly 34 characters and splits into
                // exactly five parts on '-'; for example, five groups of six characters plus four
                // dashes give 34. Any other result returns silently.
                string key = (string)kr(Regex.Match(serial, (string)AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(2746), RegexOptions.IgnoreCase).Value);
                if (string.IsNullOrEmpty(key) || key.Length != 34)
                {
                    return;
                }

                string[] keyParts = key.Split(new char[] { '-' });
                if (keyParts.Length != 5)
                {
                    return;
                }

                // The five parts fill the five key boxes in order.
                txtKey1.Text = keyParts[0];
                txtKey2.Text = keyParts[1];
                txtKey3.Text = keyParts[2];
                txtKey4.Text = keyParts[3];
                txtKey5.Text = keyParts[4];

                // The filled key is then passed on by calling this method with btnEnterLicenseKey
                // as sender and null event arguments.
                BGAFILANKCLMBONMCBNELBKIECHDCGPCAIHG(btnEnterLicenseKey, null);

                // Afterwards the header text changes, pasting is disabled and all five boxes
                // become read-only, so the key taken from the email cannot be edited.
                RegisterHeaderText.Text = Application.Current.FindResource(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(2868)).ToString();
                btnCopyFromClipboard.IsEnabled = false;
                txtKey1.IsReadOnly = true;
                txtKey2.IsReadOnly = true;
                txtKey3.IsReadOnly = true;
                txtKey4.IsReadOnly = true;
                txtKey5.IsReadOnly = true;
                return;
            }

            // Fallback order: the file in BLFJGNCHNBJEGCBHNIFFOLJLHGCOCIALFHPN is opened with its
            // associated program if it exists, else LKBJJFKCCKNHDNONJFGKFJJKFGJLJMCAHGHL is
            // started if lg accepts it, else only a trace line is written with the file path
            // appended.
            if (File.Exists(BLFJGNCHNBJEGCBHNIFFOLJLHGCOCIALFHPN))
            {
                Process.Start(BLFJGNCHNBJEGCBHNIFFOLJLHGCOCIALFHPN);
                return;
            }
            if (lg(LKBJJFKCCKNHDNONJFGKFJJKFGJLJMCAHGHL))
            {
                Process.Start(LKBJJFKCCKNHDNONJFGKFJJKFGJLJMCAHGHL);
                return;
            }
            Trace.WriteLine(string.Concat((string)AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(3720), BLFJGNCHNBJEGCBHNIFFOLJLHGCOCIALFHPN), "Ralbevel.ApplicationAssembly.EMRegistrationDialog");
        }

        private void ShowDocument_Click(object sender, RoutedEventArgs e)
        {
            // Same three-step order as the fallback above, but for the file in
            // LOOKPKCDHOCHNEJBINNAKLCFNEJOMJLIPEIF.
            if (File.Exists(LOOKPKCDHOCHNEJBINNAKLCFNEJOMJLIPEIF))
            {
                Process.Start(LOOKPKCDHOCHNEJBINNAKLCFNEJOMJLIPEIF);
                return;
            }
            if (lg(LKBJJFKCCKNHDNONJFGKFJJKFGJLJMCAHGHL))
            {
                Process.Start(LKBJJFKCCKNHDNONJFGKFJJKFGJLJMCAHGHL);
                return;
            }
            Trace.WriteLine(string.Concat((string)AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(3794), LOOKPKCDHOCHNEJBINNAKLCFNEJOMJLIPEIF), "Ralbevel.ApplicationAssembly.EMRegistrationDialog");
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a window shown with ShowDialog closes it and hands true back
            // to the caller; Close_Click does the same.
            DialogResult = new bool?(true);
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = new bool?(true);
        }

        private void CopyFromClipboard_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.IDataObject clipboardData = Clipboard.GetDataObject();
            if (!clipboardData.GetDataPresent(DataFormats.Text))
            {
                return;
            }

            // Uses the same pattern and the same length and part-count checks as the email route,
            // but leaves the boxes editable and does not submit the key; text that fails any check
            // leaves the boxes unchanged.
            string key = (string)kr(Regex.Match(clipboardData.GetData(DataFormats.Text).ToString(), (string)AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(2746), RegexOptions.IgnoreCase).Value);
            if (string.IsNullOrEmpty(key))
            {
                return;
            }
            if (key.Length != 34)
            {
                return;
            }

            string[] keyParts = key.Split(new char[] { '-' });
            if (keyParts.Length != 5)
            {
                return;
            }

            txtKey1.Text = keyParts[0];
            txtKey2.Text = keyParts[1];
            txtKey3.Text = keyParts[2];
            txtKey4.Text = keyParts[3];
            txtKey5.Text = keyParts[4];
        }

        private void SendRegistrationRequest(string serial, string account)
        {
            string url = OEBGLPDOINMEJLJFIJAEJIEBOGPIDDAAFMAK;
            // The query is a fixed piece, the account, a second fixed piece and the serial, in
            // that order, inserted as given; ms then joins it with the base URL.
            string query = string.Concat((string)AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(3864), account, (string)AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(3882), serial);
            url = (string)ms(url, query);

            string response = "";
            try
            {
                // One header pair is added, then the whole response stream is read into a string.
                System.Net.WebClient client = new System.Net.WebClient();
                client.Headers.Add((string)AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(3902), (string)AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(3926));
                response = new StreamReader(client.OpenRead(url)).ReadToEnd();
            }
            catch (Exception ex)
            {
                ((TraceSource)lk(AppHelper.Instance)).TraceEvent(TraceEventType.Critical, 0, (string)ku(ex));
                // A failed request is traced as a critical event, and response is set to the very
                // value the error check below tests for, so a network failure shows the same error
                // as that server reply.
                response = (string)AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(4070);
            }
            // ll(null) runs after both success and failure, before the reply is examined.
            ll(null);

            if (string.Equals(response, (string)AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(4070)))
            {
                string errorText = Application.Current.FindResource(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(4076)).ToString();
                if (ODEHNOBEJHJPMNEEMODNKOKLFGHKICDBCCPH != null)
                {
                    new EMMessageDialog(ld(ODEHNOBEJHJPMNEEMODNKOKLFGHKICDBCCPH), errorText, EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error).ShowDialog();
                }
                else
                {
                    new EMMessageDialog((System.Windows.Window)kx(this), errorText, EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Error).ShowDialog();
                }
                DialogResult = new bool?(false);
                return;
            }

            // The second known reply shows an information message, but the dialog still closes
            // with false.
            if (string.Equals(response, (string)AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(4150)))
            {
                string infoText = Application.Current.FindResource(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(4156)).ToString();
                if (ODEHNOBEJHJPMNEEMODNKOKLFGHKICDBCCPH != null)
                {
                    new EMMessageDialog(ld(ODEHNOBEJHJPMNEEMODNKOKLFGHKICDBCCPH), infoText, EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Information).ShowDialog();
                }
                else
                {
                    new EMMessageDialog((System.Windows.Window)kx(this), infoText, EMApplicationAssembly.EMMessageDialogButtons.ButtonOk, EMApplicationAssembly.EMMessageBoxImage.Information).ShowDialog();
                }
                DialogResult = new bool?(false);
                return;
            }

            // Any other reply closes the dialog with false and shows no message.
            DialogResult = new bool?(false);
        }
    }
}
