/*
 * Scanner variant shared by PM30, PM75, PM90, PM95, PM450, PM451, PM452 and PM550. On every
 * construction, once the base constructor has initialized the manager, it sets three local
 * properties on each of two symbologies.
 */
using Device.Common;
using Android.Content;
using System;

namespace ZalvaVik.PointMobile.Scanners
{
    public class PointMobileScanner_PM550 : PointMobileScanner
    {
        public PointMobileScanner_PM550(Context context) 
            : base(context)
        {
            EnableBarcodeTails();
        }

        private void EnableBarcodeTails()
        {
            try
            {
                // Ids 25 and 56 are Ean13 and UpcA in the base tables. Each gets property 2 set to
                // 0 and properties 3 and 4 set to 1, and any exception is logged.
                this.Manager.ADecodeSymSetLocalPropEnable(25, 2, 0);
                this.Manager.ADecodeSymSetLocalPropEnable(25, 3, 1);
                this.Manager.ADecodeSymSetLocalPropEnable(25, 4, 1);
                this.Manager.ADecodeSymSetLocalPropEnable(56, 2, 0);
                this.Manager.ADecodeSymSetLocalPropEnable(56, 3, 1);
                this.Manager.ADecodeSymSetLocalPropEnable(56, 4, 1);
            }
            catch (Exception ex)
            {
                Alnotor.Log.Write(ex);
            }
        }
    }
}
