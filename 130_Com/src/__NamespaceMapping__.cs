using System;

// The JNI marshal delegate types that the binding generator writes beside the generated classes
// (__NamespaceMapping__.cs of a binding project); the handlers in this part cast to them.
delegate void _JniMarshal_PPIB_V (IntPtr jnienv, IntPtr klass, int p0, sbyte p1);
delegate void _JniMarshal_PPIC_V (IntPtr jnienv, IntPtr klass, int p0, char p1);
delegate void _JniMarshal_PPID_V (IntPtr jnienv, IntPtr klass, int p0, double p1);
delegate void _JniMarshal_PPIF_V (IntPtr jnienv, IntPtr klass, int p0, float p1);
delegate void _JniMarshal_PPII_V (IntPtr jnienv, IntPtr klass, int p0, int p1);
delegate void _JniMarshal_PPIJ_V (IntPtr jnienv, IntPtr klass, int p0, long p1);
delegate void _JniMarshal_PPILIZ_V (IntPtr jnienv, IntPtr klass, int p0, IntPtr p1, int p2, bool p3);
delegate bool _JniMarshal_PPILLI_Z (IntPtr jnienv, IntPtr klass, int p0, IntPtr p1, IntPtr p2, int p3);
delegate void _JniMarshal_PPILZ_V (IntPtr jnienv, IntPtr klass, int p0, IntPtr p1, bool p2);
delegate void _JniMarshal_PPIL_V (IntPtr jnienv, IntPtr klass, int p0, IntPtr p1);
delegate void _JniMarshal_PPIS_V (IntPtr jnienv, IntPtr klass, int p0, short p1);
delegate void _JniMarshal_PPIZ_V (IntPtr jnienv, IntPtr klass, int p0, bool p1);
delegate int _JniMarshal_PPI_I (IntPtr jnienv, IntPtr klass, int p0);
delegate void _JniMarshal_PPI_V (IntPtr jnienv, IntPtr klass, int p0);
delegate IntPtr _JniMarshal_PPLL_L (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1);
delegate IntPtr _JniMarshal_PPL_L (IntPtr jnienv, IntPtr klass, IntPtr p0);
delegate void _JniMarshal_PPL_V (IntPtr jnienv, IntPtr klass, IntPtr p0);
delegate bool _JniMarshal_PPL_Z (IntPtr jnienv, IntPtr klass, IntPtr p0);
delegate int _JniMarshal_PP_I (IntPtr jnienv, IntPtr klass);
delegate IntPtr _JniMarshal_PP_L (IntPtr jnienv, IntPtr klass);
delegate void _JniMarshal_PP_V (IntPtr jnienv, IntPtr klass);
delegate bool _JniMarshal_PP_Z (IntPtr jnienv, IntPtr klass);
