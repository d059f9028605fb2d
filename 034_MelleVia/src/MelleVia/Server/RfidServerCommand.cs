using System.Xml.Serialization;

namespace MelleVia.Server
{
    /// <summary>
    /// Carries a command id assigned from outside instead of one derived from command contents.
    /// </summary>
    public class RfidServerCommand : RfidCommand
    {
        string _virtualId;

        public RfidServerCommand()
        {
        }

        public RfidServerCommand( string commandId )
        {
            SetId( commandId );
        }

        public override void Validate()
        {
            // Сервер не исполняет этой проверки в силу того, что команда в период транспортировки превращается в строку
            // и никакой валидации на ней сделать нельзя. Вместо этого собираются команды по предварительным наборам харктеристик меток - prefilters
        }

        /// <summary>
        /// Null until SetId or the id constructor assigns it.
        /// </summary>
        public override string Id
        {
            get
            {
                return _virtualId;
            }
        }

        public void SetId( string commandId )
        {
            _virtualId = commandId;
        }
    }
}
