/*
 * Initialize and the static constructor both have empty bodies. Because the class declares a
 * static constructor, calling Initialize still forces type initialization, and NoInlining keeps
 * that call in place. The class contains no code that sets initialized.
 */
namespace RuntimeSupport
{
	internal partial class RuntimeInitializer
	{

		private static bool initialized;


		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void Initialize()
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public RuntimeInitializer()
		{
			DHVUldB4Dy8SErlo96T(this);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static RuntimeInitializer()
		{
		}

	}

}
