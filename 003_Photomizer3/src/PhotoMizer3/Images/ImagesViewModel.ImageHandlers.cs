using PhotoMizer3.Images;
using System;
using System.Threading;
using System.Linq;
namespace PhotoMizer3.Images
{
    internal partial class ImagesViewModel : Photomizer3.Common.NotifyPropertyChangedBase
    {
        public void HDMNFGFKIAIEJJLKCHOBKNIOHLLNKAFDKEKD(ImagePathHandler e)
        {
            ImagePathHandler i;
            ImagePathHandler o;
            ImagePathHandler s;
            do
            {
                o = this.NFKPOIMNLNJDCDFNBMGCEECCDLFCOENOPGNL;
                s = (ImagePathHandler)Delegate.Combine(o, e);
                i = Interlocked.CompareExchange(ref NFKPOIMNLNJDCDFNBMGCEECCDLFCOENOPGNL, s, o);
            }
            while ((object)i != (object)o);
        }
        public void JAGPJCJGPKCKGJPAJDFHFMHOJCNBHCAKADJF(ImagePathHandler e)
        {
            ImagePathHandler i;
            ImagePathHandler o;
            ImagePathHandler s;
            do
            {
                o = this.NFKPOIMNLNJDCDFNBMGCEECCDLFCOENOPGNL;
                s = (ImagePathHandler)Delegate.Remove(o, e);
                i = Interlocked.CompareExchange(ref NFKPOIMNLNJDCDFNBMGCEECCDLFCOENOPGNL, s, o);
            }
            while ((object)i != (object)o);
        }
        public void NNHGCKIJBLAAMCICIADHKHKAEKCPOLCOJOHG(ImageViewModel e, string i)
        {
            z o = new z {imageViewModel = e};
            if (!Images.Contains (o.imageViewModel) && Images.Count (o.em) == 0)
            {
                Images.Add (o.imageViewModel);
                RaisePropertyChanged(this, "Images");
            }
            InvokeImageHandler(NFKPOIMNLNJDCDFNBMGCEECCDLFCOENOPGNL, this, o.imageViewModel
                , i);
        }
        public void GJGBJJAFJKPMJJKLAJKODBMHHCDJAPODGAGD(ImagePathHandler e)
        {
            ImagePathHandler i;
            ImagePathHandler o;
            ImagePathHandler s;
            do
            {
                o = this .EFMIGBFBMKELECELLILBFLBMFHLJPPJLNAHI;
                s = (ImagePathHandler)Delegate.Combine(o, e);
                i = Interlocked.CompareExchange(ref EFMIGBFBMKELECELLILBFLBMFHLJPPJLNAHI, s, o);
            }
            while ((object)i != (object)o);
        }
        public void KJHBAPPEDMKLGACCMKCKJIDEEAHGMLIKNCOF(ImagePathHandler e)
        {
            ImagePathHandler i;
            ImagePathHandler o;
            ImagePathHandler s;
            do
            {
                o = this.EFMIGBFBMKELECELLILBFLBMFHLJPPJLNAHI;
                s = (ImagePathHandler)Delegate.Remove(o, e);
                i = Interlocked.CompareExchange(ref EFMIGBFBMKELECELLILBFLBMFHLJPPJLNAHI, s, o);
            }
            while ((object)i != (object)o);
        }
        public void GKIKFKGBFNAMFJPIAEMDIHDOCCABMGJHLKFK(ImageViewModel e, string i)
        {
            InvokeImageHandler(EFMIGBFBMKELECELLILBFLBMFHLJPPJLNAHI, this, e, i);
        }
        public void PAPLCAGNLLKNIEDABOJHLJOOCHLMEMEJDJJM(ImageStartedHandler e)
        {
            ImageStartedHandler i;
            ImageStartedHandler o;
            ImageStartedHandler s;
            do
            {
                o = this.ABNKPKJEHBBPIDIEKPBBNGGENJHKNNKBHOGH;
                s = (ImageStartedHandler)Delegate.Combine(o, e);
                i = Interlocked.CompareExchange(ref ABNKPKJEHBBPIDIEKPBBNGGENJHKNNKBHOGH, s, o);
            }
            while ((object)i != (object)o);
        }
        public void ENHADFJJMDBPGFHNDOLDAEOCICIKMOLOAHPG(ImageStartedHandler e)
        {
            ImageStartedHandler i;
            ImageStartedHandler o;
            ImageStartedHandler s;
            do
            {
                o = this.ABNKPKJEHBBPIDIEKPBBNGGENJHKNNKBHOGH;
                s = (ImageStartedHandler)Delegate.Remove(o, e);
                i = Interlocked.CompareExchange(ref ABNKPKJEHBBPIDIEKPBBNGGENJHKNNKBHOGH, s, o);
            }
            while ((object)i != (object)o);
        }
        public void CEHPNKEINHCJBPPIJBMBBNPHLADGDGDFPCOB(ImageViewModel e,float i)
        {
            InvokeProgress(ABNKPKJEHBBPIDIEKPBBNGGENJHKNNKBHOGH, this, e,i);
        }
        public void EIIPFOJBMHAMAOBLJJJGIAKFBJBCPMMLHLMK(ImagePathHandler e)
        {
            ImagePathHandler i;
            ImagePathHandler o;
            ImagePathHandler s;
            do
            {
                o = this.LDJBKOHBBGGPPGBOHAMKAHCADBFNJLECMEJP;
                s = (ImagePathHandler)Delegate.Combine(o, e);
                i = Interlocked.CompareExchange(ref LDJBKOHBBGGPPGBOHAMKAHCADBFNJLECMEJP, s, o);
            }
            while ((object)i != (object)o);
        }
        public void EPBHKHKJPDPIGEBPMPAKKJKFEJOLKLJHCJBB(ImagePathHandler e)
        {
            ImagePathHandler i;
            ImagePathHandler o;
            ImagePathHandler s;
            do
            {
                o = this.LDJBKOHBBGGPPGBOHAMKAHCADBFNJLECMEJP;
                s = (ImagePathHandler)Delegate.Remove(o, e);
                i = Interlocked.CompareExchange(ref LDJBKOHBBGGPPGBOHAMKAHCADBFNJLECMEJP, s, o);
            }
            while ((object)i != (object)o);
        }
        public void BBEANECHOMMEDMGJMJFCCCPGMJMBGIJNKGMB(ImageViewModel e, string i)
        {
            InvokeImageHandler(LDJBKOHBBGGPPGBOHAMKAHCADBFNJLECMEJP, this, e, i);
        }
        public void MCHKNHEHGHONMJHGGJBCBKLJOCDLBJFILHDI(ImagePathHandler e)
        {
            ImagePathHandler i;
            ImagePathHandler o;
            ImagePathHandler s;
            do
            {
                o = this.CHPKBGIPABNGOBBOLDNDNFMEHKCKPPAJAAFA;
                s = (ImagePathHandler)Delegate.Combine(o, e);
                i = Interlocked.CompareExchange(ref CHPKBGIPABNGOBBOLDNDNFMEHKCKPPAJAAFA, s, o);
            }
            while ((object)i != (object)o);
        }
        public void FJBOEKDHMPDHPFACPEPBJMMCDGLLPKPOCPOM(ImagePathHandler e)
        {
            ImagePathHandler i;
            ImagePathHandler o;
            ImagePathHandler s;
            do
            {
                o = this.CHPKBGIPABNGOBBOLDNDNFMEHKCKPPAJAAFA;
                s = (ImagePathHandler)Delegate.Remove(o, e);
                i = Interlocked.CompareExchange(ref CHPKBGIPABNGOBBOLDNDNFMEHKCKPPAJAAFA, s, o);
            }
            while ((object)i != (object)o);
        }
        public void IJFFKNLBEOEBAAKPNGJLNKFCDNJFMFMBIHGJ(ImageViewModel e, string i)
        {
            InvokeImageHandler(CHPKBGIPABNGOBBOLDNDNFMEHKCKPPAJAAFA, this, e, i);
        }
        public void AddItemProgressHandler(ImageStartedHandler e)
        {
            ImageStartedHandler i;
            ImageStartedHandler o;
            ImageStartedHandler s;
            do
            {
                o = this.itemProgressHandler;
                s = (ImageStartedHandler)Delegate.Combine(o, e);
                i = Interlocked.CompareExchange(ref itemProgressHandler, s, o);
            }
            while ((object)i != (object)o);
        }
    }
}
