using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Microsoft.Win32;
using LORRONIX.ImageProcessor2.Interop;
using System.IO.IsolatedStorage;
using System.Windows.Input;
using System.Runtime.CompilerServices;
using LORRONIX;
using System.Windows.Threading;
using System.Windows.Interop;
namespace HODCEIFGCGLECNHFOBMIAKGLCGLCCMFGDGEF
{
    partial class MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK : DAJDMGELEPLJOCCJPGNNGDGHAACLINOBDIKA
{
    public string CurrentXmlProfile
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return (string) KCLFOEEFKMOCADIAAMBBHGKADODHLGGKBDNJ;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        string profile;
        profile=(string)AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(19528);
        profile=(string)azy((object)profile,(object)value);
        profile=(string)azy((object)profile,AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(19672));
        KCLFOEEFKMOCADIAAMBBHGKADODHLGGKBDNJ=profile;
        AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(this,AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(19718));
      }
    }
    public LORRONIX.ImageProcessor2.Interop.ImageFileFormat TargetFileFormat
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return LEJHOCGNBEJFGNLJMDAAIAJLOHNGCNHMBCHB;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        LEJHOCGNBEJFGNLJMDAAIAJLOHNGCNHMBCHB=value;
        AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(this,AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(19756));
        AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(this,AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(19792));
      }
    }
    public Boolean PreventEnteringFromSleep
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return (Boolean)HMOEMAGKFFHAPHDPADHMAALMAFOBLADBCGMI;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        HMOEMAGKFFHAPHDPADHMAALMAFOBLADBCGMI=value;
        AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(this,AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(19840));
      }
    }
    public string TargetFileFormatString
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
          switch(TargetFileFormat)
          {
            case ImageFileFormat.Png:
              return (string)AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(19892);
            case ImageFileFormat.Jpeg:
              return (string)AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(19902);
            case ImageFileFormat.Bmp:
              return (string)AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(19912);
            case ImageFileFormat.Gif:
              return (string)AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(19922);
            case ImageFileFormat.Tiff:
              return (string)AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(19932);
            case ImageFileFormat.Jpeg_xr:
              return (string)AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(19944);
            default:
              return null;
          }
      }
    }
    public MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN CurrentImage
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return (MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN)JDFDDDHGEFHBPCFKMMEECCCLCJPDDDGANCKM;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        if(JDFDDDHGEFHBPCFKMMEECCCLCJPDDDGANCKM!=null && BEFJICILLNPJIALHKFOHNGDMHNHFIIDCCIAC!=(object)value)
        {
          azz(JDFDDDHGEFHBPCFKMMEECCCLCJPDDDGANCKM,(object)null);
          baa(JDFDDDHGEFHBPCFKMMEECCCLCJPDDDGANCKM,(object)null);
          bab(JDFDDDHGEFHBPCFKMMEECCCLCJPDDDGANCKM,(object)null);
          bac(JDFDDDHGEFHBPCFKMMEECCCLCJPDDDGANCKM,(object)null);
          bad(JDFDDDHGEFHBPCFKMMEECCCLCJPDDDGANCKM,(object)null);
        }
        JDFDDDHGEFHBPCFKMMEECCCLCJPDDDGANCKM=value;
        AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(this,AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(19954));
        AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL();
        if(JDFDDDHGEFHBPCFKMMEECCCLCJPDDDGANCKM!=null)
        {
          AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL((object)FDBNHOMDNIMPNELDEFPAAAJJCECODJPMOGCB,(object)this,JDFDDDHGEFHBPCFKMMEECCCLCJPDDDGANCKM,ayx(ayw(JDFDDDHGEFHBPCFKMMEECCCLCJPDDDGANCKM)));
        }
      }
    }
    public Boolean LoadThumbnails
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return (Boolean)NABBEEMGDJGPHNAPOHJKBLMIINPPOBAOFEGE;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        NABBEEMGDJGPHNAPOHJKBLMIINPPOBAOFEGE=value;
        AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(this,AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(15696));
      }
    }
    public virtual ICommand SaveFileCommand
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        if(PHJAEDBOFIPMHANDNCFOFDONGKNDGMMNALOG==null)
        {
          PHJAEDBOFIPMHANDNCFOFDONGKNDGMMNALOG=new FEIFJMNMDBEHEAHOIIOKLDEGCEPJDBBFDJOM(new Action<object>(ExecuteSaveFile),new Predicate<object>(CanSaveFile));
        }
        return (ICommand)PHJAEDBOFIPMHANDNCFOFDONGKNDGMMNALOG;
      }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ExecuteSaveFile(object parameter)
    {
      IFrameJob frameJob;
      IList<MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN> images;
      string message;
      MessageBoxResult result;
      if(!ayv((object)SaveDir))
      {
        message=(string)baf(bae(ayt(),AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(19982)),(object)SaveDir);
        result=System.Windows.MessageBoxResult.None;
        if(MGMLJBPMODDFDNGIAHMPODJNKGEGODDGCHDN!=null)
        {
          result=AJCPDOHKHKBEIFCOEMHDOPKOKDFFOMBEHMCE(message,MessageBoxButton.OKCancel,System.Windows.MessageBoxImage.Asterisk,System.Windows.MessageBoxResult.OK,System.Windows.MessageBoxOptions.DefaultDesktopOnly);
        }
        if(result!=System.Windows.MessageBoxResult.OK)
        {
          return;
        }
        ayy((object)SaveDir);
      }
      frameJob=((HDX4ImageProcessor)EDONEJDCPLIPGIAMILEJJAALIOJNNJPHAFCA).CreateFrameJobFromXml(CurrentXmlProfile,null);
      images=new List<MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN>();
      images.Add(CurrentImage);
      HGKMGLCIGENNNCEKNIOLAPGOGGIKDOFFECIH(new LDCIJAJGKFJICCOELGIDCHBICPFFAILIAONI(this,IP2ViewModel.IP2BatchType.SAVING,images,frameJob,new System.Uri(SaveDir),TargetFileFormat));
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private bool CanSaveFile(object parameter)
    {
      if(OGDPFJFBMFADJKFDDLDOPODMHGKAIGJGNBAA()==null && CurrentImage!=null)
      {
        return true;
      }
      return false;
    }
    public virtual ICommand SaveAsFileCommand
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        if(LKGFFOFJPALPCELGFCIIPNBHFAKKJBFNKNKK==null)
        {
          LKGFFOFJPALPCELGFCIIPNBHFAKKJBFNKNKK=new FEIFJMNMDBEHEAHOIIOKLDEGCEPJDBBFDJOM(new Action<object>(ExecuteSaveAsFile),new Predicate<object>(CanSaveAsFile));
        }
        return (ICommand)LKGFFOFJPALPCELGFCIIPNBHFAKKJBFNKNKK;
      }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ExecuteSaveAsFile(object parameter)
    {
      SaveFileDialog dialog;
      Nullable<Boolean> dialogResult;
      string directory,fileName;
      dialog=new SaveFileDialog();
      if(parameter!=null)
      {
        directory=(string)ayz(ayx(ayw((object)CurrentImage)));
        if(ayv((object)directory))
        {
          bag((object)dialog,(object)directory);
        }
      }
      else
      {
        try
        {
          if(!ayv((object)SaveDir))
          {
            SaveDir=(string)AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(System.Environment.SpecialFolder.MyPictures);
          }
        }
        catch
        {
          SaveDir=(string)AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(System.Environment.SpecialFolder.MyPictures);
        }
        if(ayv((object)SaveDir))
        {
          bag((object)dialog,(object)SaveDir);
        }
      }
      bah((object)dialog,aza(ayx(ayw((object)CurrentImage))));
      AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL((object)dialog,SaveFileFilterIndex);
      try
      {
        bai((object)dialog,bae(ayt(),AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(20042)));
      }
      catch(System.Exception)
      {
        bai((object)dialog,(object)SaveFileFilter);
      }
      baj((object)dialog,azb((object)CurrentImage));
      dialogResult=dialog.ShowDialog((System.Windows.Window)JFAOFCGEALJMJPIBPEGMPBPKHHEGKAMHIFMC);
      if(!dialogResult.HasValue || !dialogResult.Value)
      {
        return;
      }
      fileName=(string)azc((object)dialog);
      new System.Uri(fileName);
      HGKMGLCIGENNNCEKNIOLAPGOGGIKDOFFECIH(new HKAKEFNMKIAFEFFGDECJLMBMKHBMAMIKADNK(this,CurrentImage,fileName));
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private bool CanSaveAsFile(object parameter)
    {
      if(OGDPFJFBMFADJKFDDLDOPODMHGKAIGJGNBAA()==null && CurrentImage!=null)
      {
        return true;
      }
      return false;
    }
    public System.Windows.Input.ICommand SaveFilesCommand
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        if(DFJDIDCDCALMFIDFPGMIALHOIBGFCFMGHLJI==null)
        {
          DFJDIDCDCALMFIDFPGMIALHOIBGFCFMGHLJI=new FEIFJMNMDBEHEAHOIIOKLDEGCEPJDBBFDJOM(new System.Action<Object>(ExecuteSaveFiles),new System.Predicate<Object>(CanSaveFiles));
        }
        return (System.Windows.Input.ICommand)DFJDIDCDCALMFIDFPGMIALHOIBGFCFMGHLJI;
      }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ExecuteSaveFiles(object parameter)
    {
      IFrameJob frameJob;
      IList<MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN> images;
      string message;
      MessageBoxResult result;
      IEnumerator<MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN> enumerator;
      if(!ayv((object)SaveDir))
      {
        message=(string)baf(bae(ayt(),AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(19982)),(object)SaveDir);
        result=System.Windows.MessageBoxResult.None;
        if(MGMLJBPMODDFDNGIAHMPODJNKGEGODDGCHDN!=null)
        {
          result=AJCPDOHKHKBEIFCOEMHDOPKOKDFFOMBEHMCE(message,MessageBoxButton.OKCancel,System.Windows.MessageBoxImage.Asterisk,System.Windows.MessageBoxResult.OK,System.Windows.MessageBoxOptions.DefaultDesktopOnly);
        }
        if(result!=System.Windows.MessageBoxResult.OK)
        {
          return;
        }
        ayy((object)SaveDir);
      }
      frameJob=((HDX4ImageProcessor)EDONEJDCPLIPGIAMILEJJAALIOJNNJPHAFCA).CreateFrameJobFromXml(CurrentXmlProfile,null);
      images=new List<MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN>();
      enumerator=Images.GetEnumerator();
      try
      {
        while(aze((object)enumerator))
        {
          MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN image;
          image=(MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN)enumerator.Current;
          if(azd((object)image))
          {
            images.Add(image);
          }
        }
      }
      finally
      {
        if(enumerator!=null)
        {
          azf((object)enumerator);
        }
      }
      HGKMGLCIGENNNCEKNIOLAPGOGGIKDOFFECIH(new LDCIJAJGKFJICCOELGIDCHBICPFFAILIAONI(this,IP2ViewModel.IP2BatchType.SAVING,images,frameJob,new System.Uri(SaveDir),TargetFileFormat));
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private bool CanSaveFiles(object parameter)
    {
      if(OGDPFJFBMFADJKFDDLDOPODMHGKAIGJGNBAA()!=null)
      {
        return false;
      }
      if(azg((object)Images)<=0)
      {
        return false;
      }
      if(System.Linq.Enumerable.Count<MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN>(System.Linq.Enumerable.Where<MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN>((IEnumerable<MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN>)Images,MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.u.ei ?? (MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.u.ei=new System.Func<MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN,bool>(MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK.u.eh.ej))))>0)
      {
        return true;
      }
      return false;
    }
    public ICommand SaveAllFilesCommand
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        if(JKKLNKANOJLKBMKPMIONMICNGFNPLJPGKDOJ==null)
        {
          JKKLNKANOJLKBMKPMIONMICNGFNPLJPGKDOJ=new FEIFJMNMDBEHEAHOIIOKLDEGCEPJDBBFDJOM(new System.Action<Object>(PEDCNIDMKMBMCHFOCINIEFEKBHJJJDPMDLGN),new System.Predicate<Object>(NCOBOFGCIJCAFFMBFNGDIFOMCBJHKDENPAGH));
        }
        return (System.Windows.Input.ICommand)JKKLNKANOJLKBMKPMIONMICNGFNPLJPGKDOJ;
      }
    }
}
}
