namespace MelleVia.Printing.Management.ViewModel
{
    /// <summary>
    /// Принтер в списке выбора: системное имя и имя для пользователя.
    /// </summary>
    public struct PrinterProps
    {
        public string Id;
        public string Name;
    }
}
