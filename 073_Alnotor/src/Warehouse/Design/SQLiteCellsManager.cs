/*
 * Opens a table page of the cells that the connector reports for one warehouse, leaving out the
 * cells the warehouse object already holds. It can also clear those cells after asking for
 * confirmation. The node's own tree object is a new empty CellCollection, and the warehouse is
 * kept in a field. The page form is built on first use, reused while it is alive and dropped from
 * the field when it is disposed. For that reason, Clear runs Edit first to get a live form.
 */
using System;
using Alnotor.Warehouse;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;

namespace Alnotor.Warehouse.Design
{
	class SQLiteCellsManager : EnvObjectManager
	{
		private Alnotor.Warehouse.Warehouse _warehouse;

		public override bool CanBeCopied
		{
			get
			{
				return false;
			}
		}

		public override bool NameEditable
		{
			get
			{
				return false;
			}
		}

		public SQLiteCellsManager(Alnotor.Warehouse.Warehouse warehouse, EnvironmentHost host) : base(new Alnotor.Warehouse.CellCollection(), host)
		{
			_warehouse = warehouse;
		}
		public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
		{
			commands.Add(Commands.Edit);
			commands.Add(Commands.Clear);
			base.CollectCommands(commands, contextItem);
		}
		public override bool ExecuteCommand(Command command)
		{
			if (command == Commands.Edit)
			{
				return Edit();
			}
			else if (command == Commands.Clear)
			{
				return Clear();
			}
			return base.ExecuteCommand(command);
		}

		private TableForm _form;

		private string GetFilterWarehouseCells()
		{
			// With no cells the method returns null, so no filter is passed to the accessor.
			if (this._warehouse.Cells == null || this._warehouse.Cells.Count == 0)
				return null;

			// Builds an exclusion filter. For example, ids 5 and O'K give (Id not in
			// ('5','O''K')). Single quotes are doubled so that each id stays one SQL string
			// literal.
			System.Text.StringBuilder filter = new System.Text.StringBuilder("(Id not in (");
			foreach (Cell cell in this._warehouse.Cells)
			{
				filter.Append(String.Format("'{0}',", String.Format("{0}", cell.Id).Replace("'", "''")));
			}
			// ToString(0, Length - 1) drops the trailing comma before the closing brackets.
			return filter.ToString(0, filter.Length - 1) + "))";
		}

		private void InitForm()
		{
			// The column layout of the page is set in code: four String fields, with Id last.
			DocumentTableInfo info = new DocumentTableInfo();
			info.Name = MultiLang.TR.Translate("BLIyCg-1866", "Cells");
			info.IsSQLTable = true;

			FieldInfo fieldInfoName = new FieldInfo();
			fieldInfoName.Alias = MultiLang.TR.Translate("BLIKXw-672", "Name");
			fieldInfoName.FieldName = "Name";
			fieldInfoName.FieldType = "String";
			info.Fields.Add(fieldInfoName);

			FieldInfo fieldInfoBarcode = new FieldInfo();
			fieldInfoBarcode.Alias = MultiLang.TR.Translate("BLIKXw-978", "Barcode");
			fieldInfoBarcode.FieldName = "Barcode";
			fieldInfoBarcode.FieldType = "String";
			info.Fields.Add(fieldInfoBarcode);

			FieldInfo fieldInfoDescription = new FieldInfo();
			fieldInfoDescription.Alias = MultiLang.TR.Translate("BLIKXw-907", "Description");
			fieldInfoDescription.FieldName = "Description";
			fieldInfoDescription.FieldType = "String";
			info.Fields.Add(fieldInfoDescription);

			FieldInfo fieldInfoId = new FieldInfo();
			fieldInfoId.Alias = "Идентификатор";
			fieldInfoId.FieldName = "Id";
			fieldInfoId.FieldType = "String";
			info.Fields.Add(fieldInfoId);

			CellsAccessor cellsAcc = null;
			// If there is no connector, or the accessor call throws, cellsAcc stays null and the
			// form is still created with it.
			if (Host.Connector != null)
			{
				try
				{
					cellsAcc = Host.Connector.GetCellsAccesor(_warehouse.Id, GetFilterWarehouseCells());
				}
				catch { }
			}

			this._form = new TableForm(_warehouse.Id, cellsAcc, info, this.GetEnvironmentHost());
			this._form.Disposed += _form_Disposed;
		}

		private void _form_Disposed(object sender, EventArgs e)
		{
			this._form = null;
		}

		private bool Edit()
		{
			bool isNew = false;
			if (this._form == null)
			{
				InitForm();
				isNew = true;
			}
			Host.ShowPage(this._form);
			// RefreshTable runs only on a reused form, not on one that was just created.
			if (!isNew)
				_form.RefreshTable();
			return true;
		}

		private bool Clear()
		{
			var res = MessageBox.Show(MultiLang.TR.Translate("BLI2mA-1967", "Are you sure you want to clear the cells?"), MultiLang.TR.Translate("BLIWTQ-1779", "ZalvaVik - Control Panel"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
			// Only an explicit No cancels, and the command still reports success.
			if (res == DialogResult.No)
				return true;
			// Edit opens or creates the form, so ClearCells has a live form to act on.
			if (!Edit())
				return false;
			_form.ClearCells();
			return true;
		}
		public override string GetDisplayText()
		{
			return MultiLang.TR.Translate("BLIyCg-1866", "Cells");
		}

        /// <summary>
        /// Two cells are equal when their barcodes match. The hash comes from the barcode, or from
        /// the instance's own hash when the barcode is null or empty.
        /// </summary>
        private class CellComparer : IEqualityComparer<Alnotor.Warehouse.Cell>
        {
            public bool Equals(Cell x, Cell y)
            {                
                return x.Barcode == y.Barcode;
            }

            public int GetHashCode(Cell obj)
            {
                if (string.IsNullOrEmpty(obj.Barcode))
                {
                    return obj.GetHashCode();
                }
                return obj.Barcode.GetHashCode();
            }
        }
	}
}
