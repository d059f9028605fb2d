namespace MelleVia.Printing.Management
{
    /// <summary>
    /// Порядковые числительные для списков выбора (номер штрихкода на этикетке).
    /// </summary>
    public static class NumberToString
    {
        /// <summary>Порядковые числительные в именительном падеже, от нулевого до десятого.</summary>
        public static string[] GetDefaultNominativeArray()
        {
            return new string[] { "нулевой", "первый", "второй", "третий", "четвертый", "пятый", "шестой", "седьмой", "восьмой", "девятый", "десятый" };
        }
    }
}
