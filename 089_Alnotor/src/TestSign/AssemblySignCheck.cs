/*
 * Decides whether a loaded assembly may be accepted by trying several rules in CheckAssembly.
 * Assemblies from the global assembly cache or a winsxs code base pass at once. Otherwise the file
 * must pass WinVerifyTrust and carry a signer certificate whose thumbprint and encoded public key
 * match one pair of constants, or it must sit in a recognized generated-code folder while the
 * current call stack matches a STACK_ pattern. VerifyDynamicSystemGeneratedStack separately
 * screens dynamic assemblies against known call chains. Every stack check reads
 * Environment.StackTrace at call time, so the result depends on who is calling, and the shared
 * instance holds no state beyond constants.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using System.IO;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
using System.Web;

namespace Alnotor.TestSign
{
    public class AssemblySignCheck
    {
        /// <summary>
        /// Created on the first read of Instance and kept for the life of the process; the private
        /// constructor leaves Instance as the only way to get one.
        /// </summary>
        private static AssemblySignCheck _instance = null;

        static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);
        /// <summary>
        /// Action identifier passed by value to WinVerifyTrust in GetDigitSignVerifyResult to
        /// choose the verification policy the field name describes.
        /// </summary>
        static readonly Guid WINTRUST_ACTION_GENERIC_VERIFY_V2 = new Guid("{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}");

        /// <summary>
        /// Each prefix constant is a run of CRLF-separated stack lines that
        /// VerifyDynamicSystemGeneratedStack looks for. ParseStackToLines first cuts each line down
        /// to the text from the qualified method name through the first closing parenthesis,
        /// dropping the indent and the word before the name. The first line here becomes
        /// System.Linq.Expressions.Compiler.LambdaCompiler..ctor(AnalyzedTree tree,
        /// LambdaExpression lambda).
        /// </summary>
        private const string MICROSOFT_DYNAMIC_DLL_STACK_PREFIX4 =
            "   в System.Linq.Expressions.Compiler.LambdaCompiler..ctor(AnalyzedTree tree, LambdaExpression lambda)\r\n   в System.Linq.Expressions.Compiler.LambdaCompiler.Compile(LambdaExpression lambda, DebugInfoGenerator debugInfoGenerator)";

        /// <summary>
        /// The four serializer prefixes share their first line and differ in the frames above it.
        /// Each one covers a different route into the TempAssembly constructor. Parameter names and
        /// types must equal what Environment.StackTrace prints, or the prefix never matches.
        /// </summary>
        private const string MICROSOFT_DYNAMIC_DLL_STACK_PREFIX2 =
            "   в System.Xml.Serialization.TempAssembly..ctor(XmlMapping[] xmlMappings, Type[] types, String defaultNamespace, String location, Evidence evidence)\r\n   в System.Xml.Serialization.XmlSerializer.FromMappings(XmlMapping[] mappings, Type type)";

        private const string MICROSOFT_DYNAMIC_DLL_STACK_PREFIX3 =
            "   в System.Xml.Serialization.TempAssembly..ctor(XmlMapping[] xmlMappings, Type[] types, String defaultNamespace, String location, Evidence evidence)\r\n   в System.Xml.Serialization.XmlSerializer.GenerateTempAssembly(XmlMapping xmlMapping, Type type, String defaultNamespace)\r\n   в System.Xml.Serialization.XmlSerializer..ctor(Type type, String defaultNamespace)";

        private const string MICROSOFT_DYNAMIC_DLL_STACK_PREFIX5 =
            "   в System.Xml.Serialization.TempAssembly..ctor(XmlMapping[] xmlMappings, Type[] types, String defaultNamespace, String location, Evidence evidence)\r\n   в System.Xml.Serialization.XmlSerializer.GenerateTempAssembly(XmlMapping xmlMapping, Type type, String defaultNamespace, String location, Evidence evidence)\r\n   в System.Xml.Serialization.XmlSerializer..ctor(Type type, XmlAttributeOverrides overrides, Type[] extraTypes, XmlRootAttribute root, String defaultNamespace, String location, Evidence evidence)";

        private const string MICROSOFT_DYNAMIC_DLL_STACK_PREFIX =
            "   в System.Xml.Serialization.TempAssembly..ctor(XmlMapping[] xmlMappings, Type[] types, String defaultNamespace, String location, Evidence evidence)\r\n   в System.Xml.Serialization.XmlSerializer.GetSerializersFromCache(XmlMapping[] mappings, Type type)\r\n   в System.Xml.Serialization.XmlSerializer.FromMappings(XmlMapping[] mappings, Type type)";

        /// <summary>
        /// Mirrors the native structure that is passed by reference to WinVerifyTrust. Field order
        /// and types fix the marshalled layout, and a C# struct is sequential by default, so fields
        /// must not be reordered, added or removed. Fields not set in GetDigitSignVerifyResult stay
        /// zero.
        /// </summary>
        private struct WINTRUST_DATA
        {
            public int cbStruct;
            public IntPtr pPolicyCallbackData;
            public IntPtr pSIPClientData;
            public int dwUIChoice;
            public int fdwRevocationChecks;
            public int dwUnionChoice;
            public IntPtr pFile;
            public int dwStateAction;
            public IntPtr hWVTStateData;
            public IntPtr pwszURLReference;
            public int dwProvFlags;
            public int dwUIContext;
            public IntPtr pSignatureSettings;
        }

        /// <summary>
        /// Copied by StructureToPtr into the unmanaged block that WINTRUST_DATA.pFile points at;
        /// the LPWStr attribute marshals the path as a native wide-character string pointer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct WINTRUST_FILE_INFO
        {
            public int cbStruct;
            [MarshalAs(UnmanagedType.LPWStr)] public string pcwszFilePath;
            public IntPtr hFile;
            public IntPtr pgKnownSubject;
        }

        /// <summary>
        /// Entry 0 of GetCertThunderPrintArray. CheckAssemblyCertificate accepts a signer only when
        /// its thumbprint equals an entry and its key equals the GetCertPKArray entry at the same
        /// index, so this value pairs with ALNOTOR_PUBLIC_KEY. It is kept lowercase because the
        /// certificate side is lowercased before the comparison.
        /// </summary>
        private const string ALNOTOR_THUNDERPRINT = "c9cd64614f0a2327cfd2b4cda479ca4e6ab0c55e";

        /// <summary>
        /// Compared with the signer's encoded public key rendered as hex, lowercased and stripped
        /// of spaces, so it must stay lowercase hex with no separators.
        /// </summary>
        private const string ALNOTOR_PUBLIC_KEY =
            "3082010a0282010100de9411214746a8a4ce504b2a399469df925698a3d04c8692edd9650063945080a9b6f74175c4e5bdb07a78c21f099400b618f06d26d006d88682be589472361bda36c79a8b46a8d98eaa3c2e285af562d1dc76aaec1a2ffc74958bb8bd33f8909f47674debe2ac703b3b7a40e843e23e9037fa109d3b5925011b95e77019d4b30eaa5a592eb4c5960435cc28ad0332c7fd47b848f0ccb9ad50a6752dccb96c8bf73a81fcaa84e6ff43ec75354f5f79594971b379993a9c3161bcf34c282c30b761dc43016967c8bdd746b288112e588c8368739d237d208a24a266f70343064cff56b41c007800f0e7e18689ff25cd3bb7ef4ec2f5127455d5bb24c5a3b5dfaf0203010001";

        private const string ALNOTOR_THUNDERPRINT2 = "fe3bf7722e5fa71c619d61e396265ee5c658e8b3";

        private const string ALNOTOR_PUBLIC_KEY2 =
            "3082010a0282010100aed011da4c563235e19eedd776f43f57b69848b174864fb0c0acfd54814644707411e5996287dfea9b7ced4f9a1a66e0fe7b98b59ad6a088ef2278e7ad4313d56f00c88609d0d512bab22da2283073f77f599308ff2238d6d1adf638753b3d5eebb446d94e254a94dfaae95c64573bcf7f926cba28acc4f550c29c6b629b39380fd987fb1a121f3eb6f8ea66540e3a1c0b913977be49c17cd89c14f78dd6e91b0dc735574fcbe48ae80dc6fe9e38d46c1e5e86b979ac96da60d9ae7d0ad0be009899167c858b063b1aa02fcb8d0391c37e2a98ffb689819f19bfa37f7fdf9570b34a8142c422892e87fdbb7ed5f5a4265b33afd76598193469aac42104201a050203010001";

        private const string ALNOTOR_THUNDERPRINT3 = "86ed00e0e309a9ed2c07a0c3737d7f01326c9030";

        private const string ALNOTOR_PUBLIC_KEY3 =
            "3082020a0282020100d0851eff490eeaf9dc4633c4bb83e6e5739dfc719d649f33c50b79211d7f764651fb774fc15dd686f9abcc6d834c9794f94daac61f0b04e0786aa2861908cf95b23e77279d8f00807a265bf19940ebbb025aa9eba9fc19b71fc30fa8449bdae71b8cefce7537189225df990e6e6faeca1123d983b0f0fb869f64b0304da0db45561fbfc2fc776fccc02d2bb1fe66f2c4ca4d8b70e6734e48cd8af26c325ea2bd17c901581dbdcaa86ea2c7ef0895b54df48b0dece8129583d71ae104c05ebc830a1c0077e527fb1c63e0eb334bcbe3cccf8dd256814ad8a3e92ce792381f8f94cba1a6e9c1a543c4bd664f975fe3868b9fd6756dbd3786c9399c8966ab410917125892b014975d06fceae65f3a62c3ecd1fe2cacbe817d23c21b9ad1adcf3e84e55579875884192054c4e2c7d29963b782be82612c02896fa4e29e41e70a5ab1df14f339225b2aeaf281fcfd460d009d5e8784637bbbcb46cc28464ad9794ce0157556cc70aaa00e2b3426020b5b27f5cf6a75875d520b060f16b83aa21bb3fe69effb76c36595eed4e0a840e6f572c48d5cf2b9049284f210f540967f030e83949fb8b37ec952efd07bf83909cf813fade315ca49144a091e6d0319a96b2c3a77da3bf8b3d18188b456a86aa4f33e377bbfaefcb3a4446126aac358ad7b0e7abd19a593e274d8b527e3d55d12f5ced89632b3e027ba1202614629cd88c227f90203010001";

        /// <summary>
        /// Paired like the other entries: each numbered constant of this kind goes with the public
        /// key constant of the same number, in the same array position.
        /// </summary>
        private const string MICROSOFT_THUNDERPRINT = "54da79490495aa6d7898b183d86ea600e3fc5ebf";

        private const string MICROSOFT_PUBLIC_KEY =
            "3082010a0282010100932edad8e63e98d91b0f645f4da8584d143bf77a84fc3c11313aef89c24a2d41a5485ddd129eefab662834d57d2a557b4c4d8af2c0f1b2d352158bb6b308b88b500bdd7ffb6a09a0dc6704c4f1dfbc75182040be782c9956ddeef52edd3e42f95a1f30ae01148ab082b551a0e26d65fef7180a8d306d4d3aa7c5f3362dee5f2ca09200b11c4ce2cbf7ff24257fd78fc0dd976eceb217b6c71c44a724ca7e81e6e631b916d95d3ed168eebecd48d0862caedc0e21c1c08ac3ee1b935913f6c63b8072188853fbabbf303ea077bd5288bf7ad8e8b093ada11b8cd47ea6105010bee1c81c64fa872efbc4476616c0847b36af5fba85446c020f2de0b00e1ba23e250203010001";

        private const string MICROSOFT_THUNDERPRINT2 = "67b1757863e3eff760ea9ebb02849af07d3a8080";

        private const string MICROSOFT_PUBLIC_KEY2 =
            "3082010a028201010096715ded0646fa84cb9d5bb746c7b0e1b4113903adb11573609ceba7b66e1a3c3fff65e334f1a6a5215e56996c58e492a10a5cc2d3dc522f0c659a20614053319c6c8f217dbaf9fe13505260953a5bb958a5746141a994e0ad264e4ca1977049275e7c67ca4f1e718446bc1d4bb6e20fc5c627c907e67a0aa51700194c7045382d81b450aac567d1fa79bcc5cca1729bf4253498f854df123938122fa46ba59a7ec762d1dccfed3d34f8b9df3530baec7932a9e1a9ac554d4c7f4c56c3130b76f107f9cc47acfb88d552a51e28fa3d2dcfcf849886716511cf85c9094486e16fe7b1fcac4044a5a98b233f82499dd596595013591873ff430cad2bd47f3040670203010001";

        private const string MICROSOFT_THUNDERPRINT3 = "108e2ba23632620c427c570b6d9db51ac31387fe";

        private const string MICROSOFT_PUBLIC_KEY3 =
            "3082010a0282010100e8af5ca2200df8287cbc057b7fadeeeb76ac28533f3adb407db38e33e6573fa551153454a5cfb48ba93fa837e12d50ed35164eef4d7adb137688b02cf0595ca9ebe1d72975e41b85279bf3f82d9e41362b0b40fbbe3bbab95c759316524bca33c537b0f3eb7ea8f541155c08651d2137f02cba220b10b1109d772285847c4fb91b90b0f5a3fe8bf40c9a4ea0f5c90a21e2aae3013647fd2f826a8103f5a935dc94579dfb4bd40e82db388f12fee3d67a748864e162c4252e2aae9d181f0e1eb6c2af24b40e50bcde1c935c49a679b5b6dbcef9707b280184b82a29cfbfa90505e1e00f714dfdad5c238329ebc7c54ac8e82784d37ec6430b950005b14f6571c50203010001";

        private const string MICROSOFT_THUNDERPRINT4 = "9dc17888b5cfad98b3cb35c1994e96227f061675";

        private const string MICROSOFT_PUBLIC_KEY4 =
            "3082010a02820101009b52be4f2cb41d53cb3d5d231eb683a39fc0e54ae057b3c2f82dd68a915fcc12ce0cdd02b74678f46b9bdee7cb20218fd43e0e2594723a7863662eb55fe1db97fd888ea88897554c1d1e3ea969492d1363f97ec3a5aad3bf7fc207392130663695976fa7deaba512f685e9682869269b1a9eb7afec53786fc3cc313087f6f7362b30405948468051a8cd0c80dde34a9e2d7455ece6a7447ad513bef4c2247d0cfd33cde6235f9acdd4296d02d5325a6a27cfb0c9018b94afe50c8b7a1f7d22138386f25a4bd38463571a6b49783a54e98fe185c6e53f9625e75ef9c8cbc7a1f2f21b0d225bb92ffc8ce9db28c45517b6e8f4d77acffd9cd38feee9762a828ca10203010001";

        /// <summary>
        /// CheckAutoGenAssemblyCodeBase accepts a code base under the cache's System folders only
        /// when it ends with one of these names, compared in lowercase.
        /// </summary>
        private const string GAC_MSIL_SUFFIX_1 = "System.dll";
        private const string GAC_MSIL_SUFFIX_2 = "System.Core.dll";
        private const string TEMP_ASP_NET_PREFIX = "file:///C:/Windows/Microsoft.NET/Framework64/v2.0.50727/Temporary ASP.NET Files/zalvavik/";

        /// <summary>
        /// The STACK_ constants are the call chains CheckAutoGenAssemblyStackString accepts, listed
        /// innermost frame first. CheckStackStr compares only the method names produced by
        /// GetCheckSignedStr, so the module text before the exclamation mark and the parameter
        /// lists do not affect matching.
        /// </summary>
        private const string STACK_1 =
            "mscorlib.dll!System.Reflection.Assembly.Load(byte[] rawAssembly, byte[] rawSymbolStore, System.Security.Policy.Evidence securityEvidence)\r\nSystem.dll!Microsoft.CSharp.CSharpCodeGenerator.FromFileBatch(System.CodeDom.Compiler.CompilerParameters options, string[] fileNames)\r\nSystem.dll!Microsoft.CSharp.CSharpCodeGenerator.FromSourceBatch(System.CodeDom.Compiler.CompilerParameters options, string[] sources)\r\nSystem.dll!Microsoft.CSharp.CSharpCodeGenerator.System.CodeDom.Compiler.ICodeCompiler.CompileAssemblyFromSourceBatch(System.CodeDom.Compiler.CompilerParameters options, string[] sources)\r\nSystem.dll!System.CodeDom.Compiler.CodeDomProvider.CompileAssemblyFromSource(System.CodeDom.Compiler.CompilerParameters options, string[] sources)\r\nSystem.Xml.dll!System.Xml.Serialization.Compiler.Compile(System.Reflection.Assembly parent, string ns, System.Xml.Serialization.XmlSerializerCompilerParameters xmlParameters, System.Security.Policy.Evidence evidence)\r\nSystem.Xml.dll!System.Xml.Serialization.TempAssembly.GenerateAssembly(System.Xml.Serialization.XmlMapping[] xmlMappings, System.Type[] types, string defaultNamespace, System.Security.Policy.Evidence evidence, System.Xml.Serialization.XmlSerializerCompilerParameters parameters, System.Reflection.Assembly assembly, System.Collections.Hashtable assemblies)\r\nSystem.Xml.dll!System.Xml.Serialization.TempAssembly.TempAssembly(System.Xml.Serialization.XmlMapping[] xmlMappings, System.Type[] types, string defaultNamespace, string location, System.Security.Policy.Evidence evidence)";

        private const string STACK_2 =
            "mscorlib.dll!System.Reflection.Assembly.Load(byte[] rawAssembly, byte[] rawSymbolStore, System.Security.Policy.Evidence securityEvidence)\r\nSystem.dll!Microsoft.CSharp.CSharpCodeGenerator.FromFileBatch(System.CodeDom.Compiler.CompilerParameters options, string[] fileNames)\r\nSystem.dll!Microsoft.CSharp.CSharpCodeGenerator.FromSourceBatch(System.CodeDom.Compiler.CompilerParameters options, string[] sources)\r\nSystem.dll!Microsoft.CSharp.CSharpCodeGenerator.System.CodeDom.Compiler.ICodeCompiler.CompileAssemblyFromSourceBatch(System.CodeDom.Compiler.CompilerParameters options, string[] sources)\r\nSystem.dll!System.CodeDom.Compiler.CodeDomProvider.CompileAssemblyFromSource(System.CodeDom.Compiler.CompilerParameters options, string[] sources)\r\nSystem.Xml.dll!System.Xml.Serialization.Compiler.Compile(System.Reflection.Assembly parent, string ns, System.Xml.Serialization.XmlSerializerCompilerParameters xmlParameters, System.Security.Policy.Evidence evidence)\r\nSystem.Xml.dll!System.Xml.Serialization.TempAssembly.GenerateAssembly(System.Xml.Serialization.XmlMapping[] xmlMappings, System.Type[] types, string defaultNamespace, System.Security.Policy.Evidence evidence, System.Xml.Serialization.XmlSerializerCompilerParameters parameters, System.Reflection.Assembly assembly, System.Collections.Hashtable assemblies)\r\nSystem.Xml.dll!System.Xml.Serialization.TempAssembly.TempAssembly(System.Xml.Serialization.XmlMapping[] xmlMappings, System.Type[] types, string defaultNamespace, string location, System.Security.Policy.Evidence evidence)";

        private const string STACK_3 =
            "mscorlib.dll!System.Reflection.Assembly.Load(string assemblyString)\r\nSystem.Web.dll!System.Web.Compilation.BuildResultCompiledAssemblyBase.GetPreservedAssembly(System.Web.Compilation.PreservationFileReader pfr)\r\nSystem.Web.dll!System.Web.Compilation.BuildResultCompiledType.GetPreservedAttributes(System.Web.Compilation.PreservationFileReader pfr)\r\nSystem.Web.dll!System.Web.Compilation.PreservationFileReader.ReadFileInternal(System.Web.VirtualPath virtualPath, string preservationFile, long hashCode)\r\nSystem.Web.dll!System.Web.Compilation.PreservationFileReader.ReadBuildResultFromFile(System.Web.VirtualPath virtualPath, string preservationFile, long hashCode)\r\nSystem.Web.dll!System.Web.Compilation.DiskBuildResultCache.GetBuildResult(string cacheKey, System.Web.VirtualPath virtualPath, long hashCode)\r\nSystem.Web.dll!System.Web.Compilation.BuildManager.GetBuildResultFromCacheInternal(string cacheKey, bool keyFromVPP, System.Web.VirtualPath virtualPath, long hashCode)\r\nSystem.Web.dll!System.Web.Compilation.BuildManager.GetVPathBuildResultInternal(System.Web.VirtualPath virtualPath, bool noBuild, bool allowCrossApp, bool allowBuildInPrecompile)\r\nSystem.Web.dll!System.Web.Compilation.BuildManager.GetVPathBuildResultWithNoAssert(System.Web.HttpContext context, System.Web.VirtualPath virtualPath, bool noBuild, bool allowCrossApp, bool allowBuildInPrecompile)";

        /// <summary>
        /// These lines have no leading whitespace, so ParseStackLine finds no space before the
        /// first dot and returns them whole. That whole line equals the parsed form of a real stack
        /// line, so this constant also works with VerifyCurrentStackContains.
        /// </summary>
        private const string STACK_4 =
            "System.Web.UI.PageParser.GetCompiledPageInstance(VirtualPath virtualPath, String inputFile, HttpContext context)\r\nSystem.Web.UI.PageParser.GetCompiledPageInstance(String virtualPath, String inputFile, HttpContext context)";

        private const string STACK_5 =
            "System.Web.Compilation.BuildManager.GetVPathBuildResultInternal(VirtualPath virtualPath, Boolean noBuild, Boolean allowCrossApp, Boolean allowBuildInPrecompile, Boolean throwIfNotFound, Boolean ensureIsUpToDate)\r\nSystem.Web.Compilation.BuildManager.GetVPathBuildResultWithNoAssert(HttpContext context, VirtualPath virtualPath, Boolean noBuild, Boolean allowCrossApp, Boolean allowBuildInPrecompile, Boolean throwIfNotFound, Boolean ensureIsUpToDate)";

        private AssemblySignCheck()
        {
        }

        /// <summary>
        /// Lazily creates the single instance on first access; every later read returns the same
        /// object.
        /// </summary>
        public static AssemblySignCheck Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AssemblySignCheck();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Tries the acceptance rules from cheapest to costliest and returns true at the first one
        /// that passes, or false when none does. It expects a file-backed assembly:
        /// GetFileNameFromCodeBase builds a Uri from CodeBase, and an exception there reaches the
        /// caller, because only the certificate step catches exceptions.
        /// </summary>
        public bool CheckAssembly(Assembly assembly)
        {
            if (assembly.GlobalAssemblyCache)
            {
                return true;
            }
            // The code base is lowercased, so any casing of this side-by-side store path matches,
            // but only on drive C.
            if (!string.IsNullOrEmpty(assembly.CodeBase) && assembly.CodeBase.ToLower().StartsWith("file:///c:/windows/winsxs/"))
            {
                return true;
            }
            var assemblyName = GetFileNameFromCodeBase(assembly);
            // Both checks must pass: WinVerifyTrust confirms the signature, and
            // CheckAssemblyCertificate confirms the signer is a listed certificate. The && skips
            // reading the certificate when trust fails.
            if (IsDigitSignVerified(assemblyName) && CheckAssemblyCertificate(assemblyName))
            {
                return true;
            }
            // Fallback for unsigned generated assemblies: the location alone or the stack alone is
            // not enough, and both must match.
            if (CheckAutoGenAssemblyCodeBase(assembly) && CheckAutoGenAssemblyStack(assembly))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads Assembly.IsDynamic through reflection so the code also runs where that property is
        /// absent. In that case an assembly counts as dynamic when its manifest module is a
        /// Reflection.Emit ModuleBuilder.
        /// </summary>
        public bool IsAssemblyDynamic(Assembly assembly)
        {
            var propInfo = typeof(Assembly).GetProperty("IsDynamic", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
            if (propInfo != null)
            {
                return (bool) propInfo.GetValue(assembly, new object[0]);
            }
            return assembly.ManifestModule is ModuleBuilder;
        }

        /// <summary>
        /// Returns true for every non-dynamic assembly, so it only constrains dynamic ones. The
        /// expression-compiler prefix and STACK_4 are accepted whatever the assembly is called.
        /// Each attempt re-reads the current stack, up to six times per call.
        /// </summary>
        public bool VerifyDynamicSystemGeneratedStack(Assembly assembly)
        {
            if (!IsAssemblyDynamic(assembly))
            {
                return true;
            }
            if (VerifyCurrentStackContains(ParseStackToLines(MICROSOFT_DYNAMIC_DLL_STACK_PREFIX4)))
            {
                return true;
            }
            if (VerifyCurrentStackContains(ParseStackToLines(STACK_4)))
            {
                return true;
            }
            // This name filter runs before the serializer prefixes, so a dynamic assembly with any
            // other name fails even if its stack would match them.
            if (!assembly.FullName.Contains("Microsoft.GeneratedCode"))
            {
                return false;
            }
            if (VerifyCurrentStackContains(ParseStackToLines(MICROSOFT_DYNAMIC_DLL_STACK_PREFIX)))
            {
                return true;
            }
            if (VerifyCurrentStackContains(ParseStackToLines(MICROSOFT_DYNAMIC_DLL_STACK_PREFIX2)))
            {
                return true;
            }
            if (VerifyCurrentStackContains(ParseStackToLines(MICROSOFT_DYNAMIC_DLL_STACK_PREFIX3)))
            {
                return true;
            }
            if (VerifyCurrentStackContains(ParseStackToLines(MICROSOFT_DYNAMIC_DLL_STACK_PREFIX5)))
            {
                return true;
            }
            return false;
        }

        public bool CheckAssemblyCodeBaseValid(Assembly assembly)
        {
            string assemblyName = assembly.GetName().Name;
            if (string.IsNullOrEmpty(assemblyName))
            {
                return false;
            }
            if (Path.GetFileNameWithoutExtension(GetFileNameFromCodeBase(assembly)).ToLower() != assemblyName.ToLower())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Index i here pairs with index i of GetCertPKArray, so a new certificate must go in at
        /// the same position in both lists. A fresh array is built on every call.
        /// </summary>
        string[] GetCertThunderPrintArray()
        {
            return new string[]
            {
                ALNOTOR_THUNDERPRINT, ALNOTOR_THUNDERPRINT2, ALNOTOR_THUNDERPRINT3, MICROSOFT_THUNDERPRINT,
                MICROSOFT_THUNDERPRINT2, MICROSOFT_THUNDERPRINT3, MICROSOFT_THUNDERPRINT4
            };
        }

        string[] GetCertPKArray()
        {
            return new string[]
            {
                ALNOTOR_PUBLIC_KEY, ALNOTOR_PUBLIC_KEY2, ALNOTOR_PUBLIC_KEY3, MICROSOFT_PUBLIC_KEY,
                MICROSOFT_PUBLIC_KEY2, MICROSOFT_PUBLIC_KEY3, MICROSOFT_PUBLIC_KEY4
            };
        }

        /// <summary>
        /// Takes a file path, not an assembly name. It reads the certificate that signed the file
        /// and accepts it only when the thumbprint and public key both equal the entries at one
        /// shared index. Any exception, for example from an unsigned or unreadable file, yields
        /// false.
        /// </summary>
        public bool CheckAssemblyCertificate(string assemblyName)
        {
            try
            {
                var cert = new X509Certificate2(X509Certificate.CreateFromSignedFile(assemblyName));
                var certThumbPrintArray = GetCertThunderPrintArray();
                var certPkArray = GetCertPKArray();
                for (var i = 0; i < certThumbPrintArray.Length; i++)
                {
                    // The thumbprint is lowercased, and the key is formatted on one line,
                    // lowercased and stripped of spaces, so both sides are plain lowercase hex
                    // before comparing.
                    if (cert.Thumbprint.ToLower() == certThumbPrintArray[i] &&
                        cert.PublicKey.EncodedKeyValue.Format(false).ToLower().Replace(" ", "") == certPkArray[i])
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Checks a thumbprint against the list alone, without its paired key. Case is ignored
        /// because the constants are lowercase. A null argument throws.
        /// </summary>
        public bool CheckCertThunderPrint(string th)
        {
            var certThumbPrintArray = GetCertThunderPrintArray();
            for (var i = 0; i < certThumbPrintArray.Length; i++)
            {
                if (th.ToLower() == certThumbPrintArray[i])
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Membership test against the key list alone, independent of any thumbprint. The input is
        /// lowercased to meet the lowercase constants.
        /// </summary>
        public bool CheckCertPK(string pk)
        {
            var pkLower = pk.ToLower();
            var certPkArray = GetCertPKArray();
            for (var i = 0; i < certPkArray.Length; i++)
            {
                if (pkLower == certPkArray[i])
                {
                    return true;
                }
            }
            return false;
        }

        [DllImport("WinTrust.dll")]
        public static extern int WTHelperGetFileHash(string fileName, int flags, IntPtr pvReserved, IntPtr pbFileHash, IntPtr len, ref int algid);
        
        /// <summary>
        /// WinVerifyTrust settings used by GetDigitSignVerifyResult. dwProvFlags combines 4096 and
        /// 0x10 into 0x1010 (4112), limiting URL retrieval to the cache and turning off revocation
        /// checks. fdwRevocationChecks is set to 0.
        /// </summary>
        private const int WTD_UI_NONE = 2;
        private const int WTD_REVOKE_NONE = 0;
        private const int WTD_CHOICE_FILE = 1;
        private const int WTD_CACHE_ONLY_URL_RETRIEVAL = 4096;
        private const int WTD_STATEACTION_VERIFY = 1;
        private const int WTD_REVOCATION_CHECK_NONE = 0x00000010;
        private const int WTD_HASH_ONLY_FLAG = 0x00000200;

        [DllImport("mscoree.dll", CharSet = CharSet.Unicode, EntryPoint = "StrongNameSignatureVerificationEx")]
        static extern bool StrongNameSignatureVerificationEx(string wszFilePath, bool fForceVerification, ref bool pfWasVerified);

        [DllImport("wintrust.dll", EntryPoint = "WinVerifyTrust")]
        private static extern int WinVerifyTrust(IntPtr hwnd, [MarshalAs(UnmanagedType.LPStruct)] Guid pgActionID, ref WINTRUST_DATA pWVTData);

        /// <summary>
        /// Builds the two native structures and returns the raw WinVerifyTrust status, where zero
        /// means the signature verified. The file info goes into an AllocHGlobal block because
        /// WINTRUST_DATA holds only a pointer to it. The finally block frees that block even if the
        /// call throws.
        /// </summary>
        public int GetDigitSignVerifyResult(string filePath)
        {
            if (filePath == null)
            {
                throw new ArgumentNullException("filePath");
            }
            var fileInfo = new WINTRUST_FILE_INFO();
            // cbStruct tells the native side each structure's size; Marshal.SizeOf yields the
            // marshalled size, not the managed one.
            fileInfo.cbStruct = Marshal.SizeOf(typeof (WINTRUST_FILE_INFO));
            fileInfo.pcwszFilePath = filePath;
            var wvtData = new WINTRUST_DATA();
            wvtData.cbStruct = Marshal.SizeOf(typeof (WINTRUST_DATA));
            wvtData.dwUIChoice = WTD_UI_NONE;
            wvtData.dwUnionChoice = WTD_CHOICE_FILE;
            wvtData.dwProvFlags = WTD_CACHE_ONLY_URL_RETRIEVAL | WTD_REVOCATION_CHECK_NONE;
            wvtData.fdwRevocationChecks = WTD_REVOKE_NONE;
            wvtData.dwStateAction = WTD_STATEACTION_VERIFY;
            wvtData.pFile = Marshal.AllocHGlobal(fileInfo.cbStruct);
            // The false argument skips freeing any old structure at pFile; the block was just
            // allocated and holds nothing to free.
            Marshal.StructureToPtr(fileInfo, wvtData.pFile, false);
            try
            {
                return WinVerifyTrust(INVALID_HANDLE_VALUE, WINTRUST_ACTION_GENERIC_VERIFY_V2, ref wvtData);
            }
            finally
            {
                Marshal.FreeHGlobal(wvtData.pFile);
            }
        }

        /// <summary>
        /// Only a status of zero counts as verified; every other code, including the one for an
        /// unsigned file, gives false. A null path throws ArgumentNullException.
        /// </summary>
        public bool IsDigitSignVerified(string filePath)
        {
            int ret = GetDigitSignVerifyResult(filePath);
            return ret == 0;
        }

        /// <summary>
        /// Accepts System.dll or System.Core.dll under the global assembly cache System folders, or
        /// any file under the ASP.NET code-generation directory. Paths are lowercased and
        /// backslashes become forward slashes so they can be found inside the file URI form of
        /// CodeBase.
        /// </summary>
        public bool CheckAutoGenAssemblyCodeBase(Assembly assembly)
        {
            if (string.IsNullOrEmpty(assembly.CodeBase))
            {
                return false;
            }
            var codeBase = assembly.CodeBase.ToLower();
            // Example: system directory C:\Windows\system32 has parent C:\Windows, which combines
            // and converts to C:/Windows/assembly/GAC_MSIL/System. Contains is used instead of a
            // prefix test, and this text is also the start of the System.Core folder, so both
            // suffixes can match.
            var systemDir = Path.Combine(Directory.GetParent(Environment.SystemDirectory).FullName, "assembly/GAC_MSIL/System").Replace("\\", "/");
            if (codeBase.Contains(systemDir.ToLower()))
            {
                if (codeBase.EndsWith(GAC_MSIL_SUFFIX_1.ToLower()) || codeBase.EndsWith(GAC_MSIL_SUFFIX_2.ToLower()))
                {
                    return true;
                }
            }
            // Any code base containing the ASP.NET code-generation folder passes with no file-name
            // check.
            var codeGenDir = HttpRuntime.CodegenDir.ToLower().Replace("\\", "/");
            if (codeBase.Contains(codeGenDir))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks the caller's current stack trace against the STACK_ patterns; an empty trace
        /// fails.
        /// </summary>
        public bool CheckAutoGenAssemblyStack(Assembly assembly)
        {
            var stack = Environment.StackTrace;
            if (string.IsNullOrEmpty(stack))
            {
                return false;
            }
            return CheckAutoGenAssemblyStackString(stack);
        }

        /// <summary>
        /// Splits the trace on CRLF only and tries each STACK_ pattern in order, returning true at
        /// the first match.
        /// </summary>
        public bool CheckAutoGenAssemblyStackString(string st)
        {
            var stackList = st.Split(new string[] {"\r\n"}, StringSplitOptions.RemoveEmptyEntries);
            string[] validStackArray = new string[]
            {STACK_1, STACK_2, STACK_3, STACK_4, STACK_5};
            for (var i = 0; i < validStackArray.Length; i++)
            {
                if (CheckStackStr(stackList, validStackArray[i]))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Walks the frames from the innermost, counting pattern lines matched in sequence, and
        /// returns true once the count reaches the pattern length. Unmatched frames before the
        /// first match are skipped, so the pattern may start anywhere. Any frame containing ..ctor
        /// advances the count without a comparison, because a real constructor frame reduces to a
        /// ..ctor name while the patterns spell it TempAssembly.TempAssembly.
        /// </summary>
        Boolean CheckStackStr(string[] input, string signedStack)
        {
            var stack = signedStack.Split(new string[]{ "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            if (input.Length < stack.Length)
            {
                return false;
            }
            var passCount = 0;
            for (var i = 0; i < input.Length; i++)
            {
                if (passCount >= stack.Length)
                {
                    return true;
                }
                if (input[i].Contains("..ctor"))
                {
                    passCount++;
                    continue;
                }
                // Substring test on normalized names. For example, the frame at
                // System.Reflection.Assembly.Load(Byte[] rawAssembly, ...) becomes
                // System.Reflection.Assembly.Load and contains the pattern's
                // System.Reflection.Assembly.Load.
                if (GetCheckSignedStr(input[i]).IndexOf(GetCheckSignedStr(stack[passCount])) >= 0)
                {
                    passCount++;
                    continue;
                }
                // A mismatch after matching has begun ends the check, which keeps the matched
                // frames consecutive.
                if (passCount > 0)
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Reduces a frame to its qualified method name: drops everything through the first '!',
        /// cuts at the first '(', then keeps the text after the last space. For example,
        /// System.dll!Microsoft.CSharp.CSharpCodeGenerator.FromFileBatch(...) becomes
        /// Microsoft.CSharp.CSharpCodeGenerator.FromFileBatch, and '   at X.Y.Z(Int32 a)' becomes
        /// X.Y.Z.
        /// </summary>
        String GetCheckSignedStr(string s)
        {
            var newS = s;
            var index = newS.IndexOf("!");
            if (index >= 0)
            {
                newS = newS.Substring(index + 1);
            }
            index = newS.IndexOf("(");
            if (index >= 0)
            {
                newS = newS.Substring(0, index);
            }
            if (newS.Contains(" "))
            {
                index = newS.LastIndexOf(" ");
                newS = newS.Substring(index + 1);
            }
            return newS;
        }

        /// <summary>
        /// Turns CodeBase, a file URI, into a local path. new Uri throws when CodeBase is null or
        /// not a valid URI.
        /// </summary>
        string GetFileNameFromCodeBase(Assembly assembly)
        {
            var uri = new Uri(assembly.CodeBase);
            return uri.LocalPath;
        }

        /// <summary>
        /// Looks for the prefix lines as a contiguous run anywhere in the current stack, comparing
        /// parsed lines exactly and case-sensitively. Returns false at once when the prefix is
        /// longer than the stack.
        /// </summary>
        public bool VerifyCurrentStackContains(string[] prefixLines)
        {
            var stackLines = GetStackLines();
            if (prefixLines.Length > stackLines.Length)
            {
                return false;
            }
            for (var i = 0; i < stackLines.Length; i++)
            {
                var isSameLineStack = true;
                for (var j = 0; j < prefixLines.Length; j++)
                {
                    // Ends a window that would run past the last stack line.
                    if (i + j >= stackLines.Length)
                    {
                        isSameLineStack = false;
                        break;
                    }
                    if (prefixLines[j] != stackLines[i + j])
                    {
                        isSameLineStack = false;
                        break;
                    }
                }

                if (isSameLineStack)
                {
                    return true;
                }
            }
            return false;
        }

        public string[] GetStackLines()
        {
            return ParseStackToLines(Environment.StackTrace);
        }

        /// <summary>
        /// Splits on any line-break form and normalizes each line with ParseStackLine. Empty input
        /// yields an empty array, which no non-empty prefix can match.
        /// </summary>
        string[] ParseStackToLines(string stackStr)
        {
            if (string.IsNullOrEmpty(stackStr))
            {
                return new string[0];
            }
            var stackLines = stackStr.Split(new string[] { "\r\n" , "\r", "\n"}, StringSplitOptions.RemoveEmptyEntries);
            var stackResults = new string[stackLines.Length];
            for (var i = 0; i < stackResults.Length; i++)
            {
                stackResults[i] = ParseStackLine(stackLines[i]);
            }
            return stackResults;
        }
        string ParseStackLine(string stackLine)
        {
            if (string.IsNullOrEmpty(stackLine))
            {
                return "";
            }
            var dotIndex = stackLine.IndexOf('.');
            if (dotIndex < 0)
            {
                return stackLine;
            }
            var spaceIndex = stackLine.LastIndexOf(' ', dotIndex);
            if (spaceIndex < 0)
            {
                return stackLine;
            }
            var endBrace = stackLine.IndexOf(')', dotIndex);
            if (endBrace < 0)
            {
                return stackLine;
            }
            return stackLine.Substring(spaceIndex + 1, endBrace - spaceIndex);
        }
    }
}
