/*
 * Stand-in for SampleGrabberFilter.dll, the sample grabber filter installed with the CE camera drivers (123's DS5Camera,
 * 132's IxvenorV5Camera), as libSampleGrabberFilter.so: registering and unregistering its COM server. Its class, the
 * grabber, is the DirectShow stand-in's (stubs/native/ole32/dshow.c), which ole32's CoCreateInstance always knows, so
 * both succeed. The callers declare them PreserveSig = false with an Int32 result, which they receive as the last
 * argument.
 */
int DllRegisterServer(int *result) { if (result) *result = 0; return 0; }

int DllUnregisterServer(int *result) { if (result) *result = 0; return 0; }
