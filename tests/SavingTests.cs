using System.Runtime.CompilerServices;
using HODCEIFGCGLECNHFOBMIAKGLCGLCCMFGDGEF;
using LORRONIX.ImageProcessor2.Interop;
using Xunit;

namespace PhotoMizer3.Tests
{
    public class SavingTests
    {
    }
}
