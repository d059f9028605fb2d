/*
 * Holds the state of six reader outputs, four GPO lines and two Wiegand data lines, each
 * identified by name. Construction switches all six on and then off through the shared wrapper's
 * UHFAPI. That property is only set by the wrapper's TcpConnect, so the wrapper must be connected
 * first or construction fails. Afterwards UpdateGpioControl changes entries in the in-memory list,
 * and enumeration yields that list, which DorvatorURA8 turns into GPO entries numbered from 1.
 */
using MelleVia.Dorvator.API;
using ReaderAPI.UHF.Entity;
using System.Collections;
using System.Collections.Generic;

namespace MelleVia.Dorvator.Classes
{
    public class GpioController : IEnumerable
    {
        List<GPOEntity> gPOEntities = new List<GPOEntity>(6);
        readonly Dictionary<int, string> stateNames = new Dictionary<int, string>()
        {
            { 1, "GPO1" },
            { 2, "GPO2" },
            { 3, "GPO3" },
            { 4, "GPO4" },
            { 5, "WiegandData0" },
            { 6, "WiegandData1" }
        };

        public GpioController() {
            TryInitGPIO();
        }

        private void TryInitGPIO()
        {
            try
            {
                TryEnableAllGPIO();
                TryDisableAllGPIO();

            } 
            catch
            {
                // Any failure, including a null UHFAPI, is replaced by this generic exception, and
                // the original details are lost.
                throw new System.Exception("GPIO returned an error");
            }
        }

        private void TryEnableAllGPIO()
        {
            gPOEntities = new List<GPOEntity>()
            {
                new GPOEntity("GPO1", 1),
                new GPOEntity("GPO2", 1),
                new GPOEntity("GPO3", 1),
                new GPOEntity("GPO4", 1),
                new GPOEntity("WiegandData0", 1),
                new GPOEntity("WiegandData1", 1)
            };

            DorvatorReaderAPIWrapper.Instance.UHFAPI.OutputOnAndOff(gPOEntities);
        }

        private void TryDisableAllGPIO()
        {
            gPOEntities = new List<GPOEntity>()
            {
                new GPOEntity("GPO1", 0),
                new GPOEntity("GPO2", 0),
                new GPOEntity("GPO3", 0),
                new GPOEntity("GPO4", 0),
                new GPOEntity("WiegandData0", 0),
                new GPOEntity("WiegandData1", 0)
            };

            DorvatorReaderAPIWrapper.Instance.UHFAPI.OutputOnAndOff(gPOEntities);
        }

        public void UpdateGpioControl(int gpoNumber, bool state)
        {
            string gpoName = string.Empty;
            // Numbers outside 1 to 6 are ignored without an error.
            if (!stateNames.TryGetValue(gpoNumber, out gpoName))
                return;

            GPOEntity targetGpo = gPOEntities.Find(t => t.GpoName.Equals(gpoName));
            if (targetGpo == null)
                throw new System.Exception("Internal service error");

            // Only the stored state changes here; this method sends nothing to the reader.
            targetGpo.GpoState = state ? 1 : 0;
            int index = gPOEntities.FindIndex(t => t.GpoName.Equals(gpoName));
            if (index != -1)
            {
                gPOEntities[index] = targetGpo;
            }
        }

        public IEnumerator GetEnumerator() => gPOEntities.GetEnumerator();        
    }
}
