using System.Windows;
using System.Windows.Controls;

namespace Alnotor.Reporting
{
    /// <summary>
    /// Линейка под шаблоном печатной форм
    /// </summary>
    public partial class HorizontalRulerControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public HorizontalRulerControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Свойство зависимости длины линейки
        /// </summary>
        public static DependencyProperty RulerLengthProperty = DependencyProperty.Register("RulerLength", typeof(double), typeof(HorizontalRulerControl),
            new FrameworkPropertyMetadata(0.0));

        /// <summary>
        /// Длина линейки
        /// </summary>
        public double RulerLength
        { 
            get { return (double)GetValue(RulerLengthProperty); }
            set { SetValue(RulerLengthProperty, value); }
        }
    }
}
