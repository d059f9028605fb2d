using Android.Content;
using Android.Content.PM;
using Android.OS;

using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using Alnotor.Warehouse.Compact.DeviceDependency;


namespace Alnotor.IntegrationsLib.Newland.NLS_MT60E
{
#pragma warning disable CA1416
	/// <summary>
	/// Конкретная реализация мобильного устройства для NLS_MT60E.
	/// </summary>
	public class MT60EMobileComputer : MobileComputer
	{
		private BluetoothInterface bluetooth;
		private Context context;
		private MT60EScanner mt60eScanner;
		private string _id;

		/// <summary>
		/// Целевое устройство MT60E.
		/// </summary>
		public MT60EMobileComputer(Context context)
		{
			Log.LogCat("MT60EMobileComputer ctor", "Integration");
			this.context = context;
			mt60eScanner = new MT60EScanner(context);
		}

		/// <inheritdoc />
		public override BluetoothInterface Bluetooth
		{
			get
			{
				if (bluetooth is null)
				{
					bluetooth = new BluetoothInterface();
				}

				return bluetooth;
			}
		}

		/// <inheritdoc />
		public override ScreenOrientation? PreferredScreenOrientation => ScreenOrientation.Portrait;

		/// <inheritdoc />
		public override BarcodeScanner Scanner => mt60eScanner;

		/// <inheritdoc />
		public override void Dispose()
		{
			context = null;
			base.Dispose();
		}

		/// <inheritdoc />
		protected override string GetModelAndCode()
		{
			// Working samples: 
			// CS20-XXXXXXXXXX
			// CH80-C42FRK640844
			string model = Build.Model.ToUpperInvariant();
			// Исправляем серийник, иначе Bluetooth устройства не будут отображаться после обновления обработки

			var serial = SystemProperties.GetProp("gsm.serial").Replace("-", "");

			// With an empty serial both branches below give a fixed placeholder ID, so every such
			// device reports the same ID.
			if (!string.IsNullOrEmpty(serial))
			{
				// Патч для CS20, серийник id должен начинаться с CS20

				return model == "CS20"
					? $"{model}-{serial}"
					: $"CH80-{serial}";
			}

			// Попробуем через Android ID
			return GetAndroidId(model);
		}

		/// <summary>
		/// Despite the name, no Android ID is read; the result is the model prefix plus a fixed
		/// placeholder.
		/// </summary>
		public string GetAndroidId(string model)
		{
			return model == "CS20"
				? model + "-#DEFAULTSERIALNEEDED#"
				: "CH80-#DEFAULTSERIALNEEDED#";
		}

		/// <inheritdoc />
		protected override string GetManufacturer()
		{
			// Compared in lower case, while GetModelAndCode compares the upper-cased model with
			// "CS20"; both accept any casing.
			return Build.Model.ToLower() == "cs20" ? "DATASCOPE" : "AQSIDATASCOPE";
		}
	}
#pragma warning restore CA1416
}
