using System;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.IO;


namespace Ralbevel.ApplicationAssembly
{
   
    public partial class Encryption
    {
        public const string c_sCryptKey = "CRYPT_KEY_PLACEHOLDER";

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static byte[] EncryptCore( object data, object key, object iv )
        {
            MemoryStream memoryStream = new System.IO.MemoryStream();
            Rijndael rijndael = ( Rijndael )CreateRijndael( );
            SetKey( ( object ) rijndael, key );
            SetIV( ( object ) rijndael, iv );
            CryptoStream cryptoStream = new System.Security.Cryptography.CryptoStream( ( Stream )memoryStream, ( ICryptoTransform )CreateEncryptor( ( object ) rijndael ), CryptoStreamMode.Write );
            WriteToStream( ( object ) cryptoStream, data, 0, ( ( System.Array )data ).Length );
            CloseStream( ( object ) cryptoStream );
            return ( byte[] )StreamToArray( ( object ) memoryStream );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static byte[] DecryptCore( object data, object key, object iv )
        {
            MemoryStream memoryStream = new System.IO.MemoryStream();
            Rijndael rijndael = ( Rijndael )CreateRijndael( );
            SetKey( ( object ) rijndael, key );
            SetIV( ( object ) rijndael, iv );
            CryptoStream cryptoStream = new System.Security.Cryptography.CryptoStream( ( Stream )memoryStream, ( ICryptoTransform )CreateDecryptor( ( object ) rijndael ), CryptoStreamMode.Write );
            WriteToStream( ( object ) cryptoStream, data, 0, ( ( System.Array )data ).Length );
            CloseStream( ( object ) cryptoStream );
            return ( byte[] )StreamToArray( ( object ) memoryStream );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Encryption()
        {
            InitializeRuntime();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateRijndael()
        {
            return System.Security.Cryptography.Rijndael.Create();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetKey( object algorithm, object key )
        {
            ( ( System.Security.Cryptography.SymmetricAlgorithm )algorithm ).Key = ( byte[] )key;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIV( object algorithm, object iv )
        {
            ( ( System.Security.Cryptography.SymmetricAlgorithm )algorithm ).IV = ( byte[] )iv;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateEncryptor( object algorithm )
        {
            return ( ( System.Security.Cryptography.SymmetricAlgorithm )algorithm ).CreateEncryptor();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteToStream( object stream, object buffer, int offset, int count )
        {
            ( ( System.IO.Stream )stream ).Write( ( byte[] )buffer, offset, count );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseStream( object stream )
        {
            ( ( System.IO.Stream )stream ).Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object StreamToArray( object stream )
        {
            return ( ( System.IO.MemoryStream )stream ).ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReturnTrue()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReturnFalse()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetUnicodeEncoding()
        {
            return System.Text.Encoding.Unicode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBytes( object encoding, object text )
        {
            return ( ( System.Text.Encoding )encoding ).GetBytes( ( string )text );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeArray( object array, RuntimeFieldHandle fieldHandle )
        {
            System.Runtime.CompilerServices.RuntimeHelpers.InitializeArray( ( Array )array, fieldHandle );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDerivedBytes( object deriveBytes, int count )
        {
            return ( ( System.Security.Cryptography.DeriveBytes )deriveBytes ).GetBytes( count );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object EncryptBytes( object data, object key, object iv )
        {
            return EncryptCore( data, key, iv );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToBase64( object data )
        {
            return System.Convert.ToBase64String( ( byte[] )data );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateDecryptor( object algorithm )
        {
            return ( ( System.Security.Cryptography.SymmetricAlgorithm )algorithm ).CreateDecryptor();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FromBase64( object text )
        {
            return Convert.FromBase64String( ( string )text );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DecryptBytes( object data, object key, object iv )
        {
            return DecryptCore( data, key, iv );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetString( object encoding, object data )
        {
            return ( ( System.Text.Encoding )encoding ).GetString( ( byte[] )data );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeRuntime()
        {
            GIKFNJHBAJEAMHFHOLFIENCBONEGMKKDOHGO.DCJGEECJNPHHHAMBFLFCJNJPDHPNEJNNKOCA.PKPDOFNPCKNPPAAPCCEAGGFILGPGIIDENPKF();
        }

    }
}
