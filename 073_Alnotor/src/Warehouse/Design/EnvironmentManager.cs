using System.Collections.Generic;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The root of the configuration tree (EnvironmentHost.BuildTree): the configuration, with the sections the
	/// designer shows below it (its Show... switches: the nodes AdministratorSettings names, the books the designer
	/// opens; the model's static books). In no part; written from its callers (EnvironmentControl, Finder,
	/// FinderUnusedActions, which stop their paths at it).
	/// </summary>
	public class EnvironmentManager : EnvObjectManager
	{
		public EnvironmentManager(Alnotor.Warehouse.Environment environment, EnvironmentHost host)
			: base(environment, host)
		{
		}

		public Alnotor.Warehouse.Environment Environment
		{
			get { return (Alnotor.Warehouse.Environment)Object; }
		}

		public override string GetDisplayText()
		{
			return Environment.Name;
		}

		public override IObjectManager[] CreateChildManagers()
		{
			List<IObjectManager> sections = new List<IObjectManager>();
			if (Host.ShowDocuments)
			{
				sections.Add(new DocumentTypesManager(Environment.DocumentTypes, Host));
				sections.Add(new OperationsManager(Environment.Operations, Host));
			}
			if (Host.ShowUsers)
			{
				sections.Add(new UserGroupsManager(Alnotor.Warehouse.Authorization.Groups, Host));
				// the groups' and users' pages (UserGroupsForm, UsersForm), which add, check and save them; the groups'
				// nodes above only show them (their own pages save nothing: NewGroupForm/NewUserForm need those pages)
				sections.Add(new NewUserGroupsManager(Alnotor.Warehouse.Authorization.Groups, Host));
				sections.Add(new UsersManager(Alnotor.Warehouse.Authorization.Users, Host));
			}
			if (Host.ShowPallets)
				sections.Add(new PalletsManager(PalletsBook.Pallets, Host));
			if (Host.ShowPrinters)
				sections.Add(new PrintersManager(PrintersBook.Printers, Host));
			if (Host.ShowConnectors && Host.ServerEvents != null)
				sections.Add(new ConnectorsManager(Host.ServerEvents, Host));
			return sections.ToArray();
		}
	}
}
