using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Ralbevel.Util;
using LORRONIX.ImageProcessor2.Interop;
using Microsoft.Win32;

namespace HODCEIFGCGLECNHFOBMIAKGLCGLCCMFGDGEF {
    internal partial class MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK : DAJDMGELEPLJOCCJPGNNGDGHAACLINOBDIKA {

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PEDCNIDMKMBMCHFOCINIEFEKBHJJJDPMDLGN(object e)
        {
            if (!Directory.Exists(SaveDir))
            {
                string message = string.Format((string)bae(ayt(), AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(19982)), SaveDir);
                MessageBoxResult result = MessageBoxResult.None;
                if (MGMLJBPMODDFDNGIAHMPODJNKGEGODDGCHDN != null)
                {
                    result = AJCPDOHKHKBEIFCOEMHDOPKOKDFFOMBEHMCE(message, MessageBoxButton.OKCancel, MessageBoxImage.Asterisk, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                }
                if (result != MessageBoxResult.OK)
                {
                    return;
                }
                Directory.CreateDirectory(SaveDir);
            }

            IFrameJob frameJob = ((HDX4ImageProcessor)EDONEJDCPLIPGIAMILEJJAALIOJNNJPHAFCA).CreateFrameJobFromXml(CurrentXmlProfile, null);
            IList<MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN> images = new List<MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN>();
            foreach (MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN image in Images)
            {
                image.KeepOutputSubdirectorys = azh(ayu());
                images.Add(image);
            }
            HGKMGLCIGENNNCEKNIOLAPGOGGIKDOFFECIH(new LDCIJAJGKFJICCOELGIDCHBICPFFAILIAONI(this, IP2ViewModel.IP2BatchType.SAVING, images, frameJob, new Uri(SaveDir), TargetFileFormat));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool NCOBOFGCIJCAFFMBFNGDIFOMCBJHKDENPAGH(object e)
        {
            return OGDPFJFBMFADJKFDDLDOPODMHGKAIGJGNBAA() == null && Images.Count() > 0;
        }

        public virtual ICommand LoadDirectoryCommand
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if (AKEOKJBFBJGEMFCJOOEEGCCFANKIHJLEEODN == null)
                {
                    AKEOKJBFBJGEMFCJOOEEGCCFANKIHJLEEODN = new FEIFJMNMDBEHEAHOIIOKLDEGCEPJDBBFDJOM(new Action<object>(LoadDirectory), new Predicate<object>(CanLoadDirectory));
                }
                return (ICommand)AKEOKJBFBJGEMFCJOOEEGCCFANKIHJLEEODN;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void LoadDirectory(object e)
        {
            if (!Directory.Exists(InputDir))
            {
                InputDir = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            }

            EMFolderBrowserDialog dialog = new EMFolderBrowserDialog();
            bak(dialog, bae(ayt(), AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(20106)));
            bal(dialog, bae(ayt(), AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(20170)));
            AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(dialog, false);
            bav(dialog, false);
            bam(dialog, InputDir);
            baw(dialog, true);
            AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(dialog, Environment.SpecialFolder.MyComputer);

            System.Windows.Forms.DialogResult dialogResult = azi(dialog);
            if (dialogResult != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            Uri selectedUri = new Uri((string)azj(dialog));
            InputDir = (string)ayx(selectedUri);

            IList<MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN> images = new List<MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN>();
            IEnumerable<string> files = ((IEnumerable<string>)AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(InputDir, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(542), SearchOption.AllDirectories))
                .Where(new Func<string, bool>(ICCIGMEKEDDHGNFMNJCFKKBNCGMPLHBPKIAL))
                .AsEnumerable();
            foreach (string file in files)
            {
                MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN image = new MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN();
                Uri uri = new Uri(file);
                string subDirectory = (string)ban(AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(ayz(file), 0, InputDir.Length), new char[] { '\\' });
                bao(image, uri);
                bap(image, azl(file));
                baq(image, azm(file));
                AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(image, GIFPDFNCBDLMFONMCJGENCOBPLLFJCLHKDHN(uri));
                bar(image, subDirectory);
                images.Add(image);
            }

            ((HDX4ImageProcessor)EDONEJDCPLIPGIAMILEJJAALIOJNNJPHAFCA).CreateFrameJobFromXml(CurrentXmlProfile, null);
            HGKMGLCIGENNNCEKNIOLAPGOGGIKDOFFECIH(new PEBLBCHCLFHBBGHGOFLMFNBOLAJINAJFDILD(this, images, true));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool CanLoadDirectory(object e)
        {
            return OGDPFJFBMFADJKFDDLDOPODMHGKAIGJGNBAA() == null;
        }

        public virtual ICommand LoadFilesCommand
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if (MEMKDBKLNCMDMFIAIHKPAHIAMPCKMKOGAKGM == null)
                {
                    MEMKDBKLNCMDMFIAIHKPAHIAMPCKMKOGAKGM = new FEIFJMNMDBEHEAHOIIOKLDEGCEPJDBBFDJOM(new Action<object>(LoadFiles), new Predicate<object>(CanLoadFiles));
                }
                return (ICommand)MEMKDBKLNCMDMFIAIHKPAHIAMPCKMKOGAKGM;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void LoadFiles(object e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            if (!Directory.Exists(InputDir))
            {
                InputDir = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            }
            if (Directory.Exists(InputDir))
            {
                dialog.InitialDirectory = InputDir;
            }
            dialog.FilterIndex = OpenFileFilterIndex;
            try
            {
                dialog.Filter = (string)bae(ayt(), AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(20234));
            }
            catch (Exception)
            {
                dialog.Filter = OpenFileFilter;
            }
            bax(dialog, true);
            dialog.Multiselect = true;

            bool? result = dialog.ShowDialog((Window)JFAOFCGEALJMJPIBPEGMPBPKHHEGKAMHIFMC);
            if (!result.HasValue || !result.Value)
            {
                return;
            }
            if (dialog.FileNames == null || dialog.FileNames.Length == 0)
            {
                return;
            }

            IList<MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN> images = new List<MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN>();
            string[] fileNames = dialog.FileNames;
            for (int index = 0; index < fileNames.Length; index++)
            {
                string file = fileNames[index];
                MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN image = new MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN();
                Uri uri = new Uri(file);
                bao(image, uri);
                bap(image, azl(file));
                baq(image, azm(file));
                AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(image, GIFPDFNCBDLMFONMCJGENCOBPLLFJCLHKDHN(uri));
                images.Add(image);
            }

            if (images.Count > 0)
            {
                InputDir = (string)ayz(ayx(ayw(images.First())));
            }

            ((HDX4ImageProcessor)EDONEJDCPLIPGIAMILEJJAALIOJNNJPHAFCA).CreateFrameJobFromXml(CurrentXmlProfile, null);
            HGKMGLCIGENNNCEKNIOLAPGOGGIKDOFFECIH(new PEBLBCHCLFHBBGHGOFLMFNBOLAJINAJFDILD(this, images, true));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool CanLoadFiles(object e)
        {
            return OGDPFJFBMFADJKFDDLDOPODMHGKAIGJGNBAA() == null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ICommand CJHHGOFACDCOLBDLEENFADGPNNCBOEFDNOOF()
        {
            if (JLNEJKPMNJKGJNKHICENAFLBNLLACLHILKMK == null)
            {
                JLNEJKPMNJKGJNKHICENAFLBNLLACLHILKMK = new FEIFJMNMDBEHEAHOIIOKLDEGCEPJDBBFDJOM(new Action<object>(LoadFile), new Predicate<object>(CanLoadFile));
            }
            return (ICommand)JLNEJKPMNJKGJNKHICENAFLBNLLACLHILKMK;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void LoadFile(object e)
        {
            if (e != null)
            {
                MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN image = new MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN();
                Uri uri = new Uri(e.ToString());
                bao(image, uri);
                bap(image, azl(e.ToString()));
                baq(image, azm(e.ToString()));
                AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(image, GIFPDFNCBDLMFONMCJGENCOBPLLFJCLHKDHN(uri));
                HGKMGLCIGENNNCEKNIOLAPGOGGIKDOFFECIH(new BMHLJHEJBEIABDJIKAHOPJKBLKNPFEOMHFEM(this, image));
                return;
            }

            OpenFileDialog dialog = new OpenFileDialog();
            try
            {
                if (!Directory.Exists(InputDir))
                {
                    InputDir = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                }
            }
            catch
            {
                InputDir = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            }
            if (Directory.Exists(InputDir))
            {
                dialog.InitialDirectory = InputDir;
            }
            dialog.FilterIndex = OpenFileFilterIndex;
            try
            {
                dialog.Filter = (string)bae(ayt(), AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(20234));
            }
            catch (Exception)
            {
                dialog.Filter = OpenFileFilter;
            }
            bax(dialog, true);
            dialog.Multiselect = false;

            bool? result = dialog.ShowDialog((Window)JFAOFCGEALJMJPIBPEGMPBPKHHEGKAMHIFMC);
            if (!result.HasValue || !result.Value)
            {
                return;
            }
            if (dialog.FileName == null || dialog.FileName.Length <= 0)
            {
                return;
            }
            if (dialog.FilterIndex != OpenFileFilterIndex)
            {
                OpenFileFilterIndex = dialog.FilterIndex;
            }

            MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN selectedImage = new MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN();
            Uri selectedUri = new Uri(dialog.FileName);
            bao(selectedImage, selectedUri);
            bap(selectedImage, azl(dialog.FileName));
            baq(selectedImage, azm(dialog.FileName));
            AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(selectedImage, GIFPDFNCBDLMFONMCJGENCOBPLLFJCLHKDHN(selectedUri));
            HGKMGLCIGENNNCEKNIOLAPGOGGIKDOFFECIH(new BMHLJHEJBEIABDJIKAHOPJKBLKNPFEOMHFEM(this, selectedImage));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool CanLoadFile(object e)
        {
            return OGDPFJFBMFADJKFDDLDOPODMHGKAIGJGNBAA() == null;
        }

        public ICommand AbortCommand
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if (OJLKAMIOHANFDMEIPNALPPLBBEINDKEBHJFN == null)
                {
                    OJLKAMIOHANFDMEIPNALPPLBBEINDKEBHJFN = new FEIFJMNMDBEHEAHOIIOKLDEGCEPJDBBFDJOM(new Action<object>(ALIEGLPFIPGDHDJIOFMIBNNPACBCBOFLMJMC), new Predicate<object>(LJMGOEMBDJAJOEMIGHJHBBCLLJDLJMJIILEB));
                }
                return (ICommand)OJLKAMIOHANFDMEIPNALPPLBBEINDKEBHJFN;
            }
        }
    }
}
