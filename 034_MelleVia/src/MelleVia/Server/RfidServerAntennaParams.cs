/*
 * Applies the configured antenna nodes to a reader when a mode starts. It reads the reader's
 * capabilities, switches off every reported antenna if any nodes are configured, then enables each
 * node that matches an existing antenna Id and is marked Use, and sets its transmit power.
 */
using System.Collections.Generic;

namespace MelleVia.Server
{
    /// <summary>
    /// Параметры антенн
    /// </summary>
    public class RfidServerAntennaParams
    {
        private List<RfidServerAntennaParamsNode> _antennas = new List<RfidServerAntennaParamsNode>();

        /// <summary>
        /// Список параметров антенн (ноды)
        /// </summary>
        public List<RfidServerAntennaParamsNode> Antennas
        {
            get { return _antennas; }
            set { _antennas = value; }
        }

        /// <summary>
        /// Настройка параметров антенн при запуске режима
        /// </summary>
        public void Init(RfidReader reader)
        {
            var rdrAntennas = reader.GetCapabilities();

            // With an empty list, the reader's antennas keep their current state. Disable errors
            // are swallowed, so one failing antenna does not stop the others.
            if (Antennas.Count > 0)
            {
                foreach (var antenna in rdrAntennas.Antennas)
                {
                    try
                    {
                        reader.DisableAntenna(antenna.Id); //выключаем все
                    }
                    catch (System.Exception) 
                    {
                    }
                }
            }


            foreach (RfidServerAntennaParamsNode antennaToSet in Antennas)
            {
                // A node whose Number matches no reported antenna Id is skipped silently.
                if (rdrAntennas.Antennas.Find(x => x.Id == antennaToSet.Number) != null)//если слот есть и нужна работа с ним
                {
                    if (antennaToSet.Use) //если нужно использовать, то только тогда включаем
                    {
                        try
                        {
                            reader.EnableAntenna(antennaToSet.Number); //включаем
                        }
                        catch (System.Exception)
                        {
                            Log.Write("Включение антенны завершено с ошибкой, возможно потребуется ручное включение. Используйте авторизацию для управления доступностью антенн.");                            
                        }
                        // This runs even when enabling failed and was only logged. Its exceptions
                        // are not caught, so one failure skips the remaining nodes.
                        reader.SetTransmitPower(antennaToSet.Number, antennaToSet.Power); //устанавливаем мощность
                    }
                }
            }
        }
    }
}
