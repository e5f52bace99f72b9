using HODCEIFGCGLECNHFOBMIAKGLCGLCCMFGDGEF;
using System;
using System.Threading;
using System.Linq;
namespace HODCEIFGCGLECNHFOBMIAKGLCGLCCMFGDGEF
{
    internal partial class MCBAPPBFJDFBKKDEECLBANHIMNPCDMNIBNGK : DAJDMGELEPLJOCCJPGNNGDGHAACLINOBDIKA
    {
        public void HDMNFGFKIAIEJJLKCHOBKNIOHLLNKAFDKEKD(DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD e)
        {
            DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD i;
            DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD o;
            DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD s;
            do
            {
                o = this.NFKPOIMNLNJDCDFNBMGCEECCDLFCOENOPGNL;
                s = (DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD)Delegate.Combine(o, e);
                i = Interlocked.CompareExchange(ref NFKPOIMNLNJDCDFNBMGCEECCDLFCOENOPGNL, s, o);
            }
            while ((object)i != (object)o);
        }
        public void JAGPJCJGPKCKGJPAJDFHFMHOJCNBHCAKADJF(DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD e)
        {
            DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD i;
            DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD o;
            DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD s;
            do
            {
                o = this.NFKPOIMNLNJDCDFNBMGCEECCDLFCOENOPGNL;
                s = (DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD)Delegate.Remove(o, e);
                i = Interlocked.CompareExchange(ref NFKPOIMNLNJDCDFNBMGCEECCDLFCOENOPGNL, s, o);
            }
            while ((object)i != (object)o);
        }
        public void NNHGCKIJBLAAMCICIADHKHKAEKCPOLCOJOHG(MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN e, string i)
        {
            z o = new z {imageViewModel = e};
            if (!Images.Contains (o.imageViewModel) && Images.Count (o.em) == 0)
            {
                Images.Add (o.imageViewModel);
                AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(this, "Images");
            }
            AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(NFKPOIMNLNJDCDFNBMGCEECCDLFCOENOPGNL, this, o.imageViewModel
                , i);
        }
        public void GJGBJJAFJKPMJJKLAJKODBMHHCDJAPODGAGD(DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD e)
        {
            DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD i;
            DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD o;
            DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD s;
            do
            {
                o = this .EFMIGBFBMKELECELLILBFLBMFHLJPPJLNAHI;
                s = (DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD)Delegate.Combine(o, e);
                i = Interlocked.CompareExchange(ref EFMIGBFBMKELECELLILBFLBMFHLJPPJLNAHI, s, o);
            }
            while ((object)i != (object)o);
        }
        public void KJHBAPPEDMKLGACCMKCKJIDEEAHGMLIKNCOF(DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD e)
        {
            DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD i;
            DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD o;
            DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD s;
            do
            {
                o = this.EFMIGBFBMKELECELLILBFLBMFHLJPPJLNAHI;
                s = (DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD)Delegate.Remove(o, e);
                i = Interlocked.CompareExchange(ref EFMIGBFBMKELECELLILBFLBMFHLJPPJLNAHI, s, o);
            }
            while ((object)i != (object)o);
        }
        public void GKIKFKGBFNAMFJPIAEMDIHDOCCABMGJHLKFK(MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN e, string i)
        {
            AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(EFMIGBFBMKELECELLILBFLBMFHLJPPJLNAHI, this, e, i);
        }
        public void PAPLCAGNLLKNIEDABOJHLJOOCHLMEMEJDJJM(KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM e)
        {
            KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM i;
            KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM o;
            KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM s;
            do
            {
                o = this.ABNKPKJEHBBPIDIEKPBBNGGENJHKNNKBHOGH;
                s = (KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM)Delegate.Combine(o, e);
                i = Interlocked.CompareExchange(ref ABNKPKJEHBBPIDIEKPBBNGGENJHKNNKBHOGH, s, o);
            }
            while ((object)i != (object)o);
        }
        public void ENHADFJJMDBPGFHNDOLDAEOCICIKMOLOAHPG(KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM e)
        {
            KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM i;
            KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM o;
            KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM s;
            do
            {
                o = this.ABNKPKJEHBBPIDIEKPBBNGGENJHKNNKBHOGH;
                s = (KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM)Delegate.Remove(o, e);
                i = Interlocked.CompareExchange(ref ABNKPKJEHBBPIDIEKPBBNGGENJHKNNKBHOGH, s, o);
            }
            while ((object)i != (object)o);
        }
        public void CEHPNKEINHCJBPPIJBMBBNPHLADGDGDFPCOB(MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN e,float i)
        {
            AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(ABNKPKJEHBBPIDIEKPBBNGGENJHKNNKBHOGH, this, e,i);
        }
        public void EIIPFOJBMHAMAOBLJJJGIAKFBJBCPMMLHLMK(DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD e)
        {
            DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD i;
            DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD o;
            DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD s;
            do
            {
                o = this.LDJBKOHBBGGPPGBOHAMKAHCADBFNJLECMEJP;
                s = (DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD)Delegate.Combine(o, e);
                i = Interlocked.CompareExchange(ref LDJBKOHBBGGPPGBOHAMKAHCADBFNJLECMEJP, s, o);
            }
            while ((object)i != (object)o);
        }
        public void EPBHKHKJPDPIGEBPMPAKKJKFEJOLKLJHCJBB(DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD e)
        {
            DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD i;
            DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD o;
            DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD s;
            do
            {
                o = this.LDJBKOHBBGGPPGBOHAMKAHCADBFNJLECMEJP;
                s = (DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD)Delegate.Remove(o, e);
                i = Interlocked.CompareExchange(ref LDJBKOHBBGGPPGBOHAMKAHCADBFNJLECMEJP, s, o);
            }
            while ((object)i != (object)o);
        }
        public void BBEANECHOMMEDMGJMJFCCCPGMJMBGIJNKGMB(MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN e, string i)
        {
            AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(LDJBKOHBBGGPPGBOHAMKAHCADBFNJLECMEJP, this, e, i);
        }
        public void MCHKNHEHGHONMJHGGJBCBKLJOCDLBJFILHDI(DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD e)
        {
            DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD i;
            DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD o;
            DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD s;
            do
            {
                o = this.CHPKBGIPABNGOBBOLDNDNFMEHKCKPPAJAAFA;
                s = (DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD)Delegate.Combine(o, e);
                i = Interlocked.CompareExchange(ref CHPKBGIPABNGOBBOLDNDNFMEHKCKPPAJAAFA, s, o);
            }
            while ((object)i != (object)o);
        }
        public void FJBOEKDHMPDHPFACPEPBJMMCDGLLPKPOCPOM(DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD e)
        {
            DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD i;
            DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD o;
            DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD s;
            do
            {
                o = this.CHPKBGIPABNGOBBOLDNDNFMEHKCKPPAJAAFA;
                s = (DPONNKIAEPGIAFOPKDELGPLJANBMEAOPBDPD)Delegate.Remove(o, e);
                i = Interlocked.CompareExchange(ref CHPKBGIPABNGOBBOLDNDNFMEHKCKPPAJAAFA, s, o);
            }
            while ((object)i != (object)o);
        }
        public void IJFFKNLBEOEBAAKPNGJLNKFCDNJFMFMBIHGJ(MCEMJEHIFECJPHAGEHEHAGNCKEIPMCNJEEGN e, string i)
        {
            AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(CHPKBGIPABNGOBBOLDNDNFMEHKCKPPAJAAFA, this, e, i);
        }
        public void GIFEEOOHCECHKDAGJLJHEBLLEIOJBPOBBJBH(KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM e)
        {
            KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM i;
            KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM o;
            KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM s;
            do
            {
                o = this.BIFDNBHMHHFDGJKIONEJJDDNAPKEHCOJGHLA;
                s = (KMFCGHDCALIGLENHJHLJACLKIFLODAFLJLJM)Delegate.Combine(o, e);
                i = Interlocked.CompareExchange(ref BIFDNBHMHHFDGJKIONEJJDDNAPKEHCOJGHLA, s, o);
            }
            while ((object)i != (object)o);
        }
    }
}
