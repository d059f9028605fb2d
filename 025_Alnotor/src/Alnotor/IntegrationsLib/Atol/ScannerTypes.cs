using System;

namespace Alnotor.IntegrationsLib.Atol
{
	/// <summary>
	/// Типы сканера поддерживаемые великой и могучей Атолом 
	/// </summary>
	public enum ScannerTypes
	{
		/// <summary>
		/// Default value of the enum, used when the scanner model is not recognised.
		/// </summary>
		Unknow,
		/// <summary>
		/// имена двух моделей склеены воедино, так как заюзан один и тот же хэндлер
		/// E3 Pro
		/// C5S Disposable Terminal - Supported Barcode Type: 2d Imager, Signal: LED, Beep, Vibration 
		/// </summary>
		E3,
		/// <summary>
		/// ZEBRA SE4710 (не известен заранее, но главное умница, молодец, понял, что это штрихкодник и запустил SE111 стек целиком. Нам только нужно указать какой скан-модуль дёргать
		/// Atol DH3500
		/// </summary>
		SE4710,
		/// <summary>
		/// ZEBRA SE1800
		/// </summary>
		SE1800,
	}
}
