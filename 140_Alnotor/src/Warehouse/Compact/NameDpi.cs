/*
 * Pairs a name with a DPI value and an optional scale DPI. ScaleDpi falls back to Dpi while it is
 * unset or zero, so NameDpi("x", 160, 0).ScaleDpi is 160.
 */
namespace Alnotor.Warehouse.Compact
{
    class NameDpi
    {
        private int _scaleDpi;

        public string Name { get; set; }

        public int Dpi { get; set; }

        public int ScaleDpi
        {
            get => _scaleDpi != 0 ? _scaleDpi : Dpi;
            set => _scaleDpi = value;
        }

        public NameDpi() { }

        public NameDpi(string name, int dpi)
        {
            Name = name;
            Dpi = dpi;
        }

        public NameDpi(string name, int dpi, int scaleDpi) : this()
        {
            Name = name;
            Dpi = dpi;
            this.ScaleDpi = scaleDpi;
        }
    }
}
