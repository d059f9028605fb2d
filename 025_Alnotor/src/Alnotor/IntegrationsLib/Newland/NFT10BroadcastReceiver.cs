namespace Alnotor.IntegrationsLib.Newland;

using Android.Content;
using Android.OS;
