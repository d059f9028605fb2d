using System;

namespace Alnotor.Infrastructure
{
	/// <summary>
	/// Base of the install/update callbacks that a template zip brings in its Alnotor.InstallTemplate*.dll
	/// (AppTemplateFile.GetTemplateInstallCallbackFromAssembly creates the subclass). Written from its callers
	/// in AppDescription and AppTemplateFile: each step goes on unless an override says otherwise.
	/// </summary>
	public abstract class TemplateInstallCallbacks
	{
		public virtual bool OnBeforeInstall(AppInstance appInstance, AppInstanceSettings settings, bool silent, out Exception exception)
		{
			exception = null;
			return true;
		}

		public virtual void OnAfterInstall(AppInstance appInstance, AppInstanceSettings settings, bool silent)
		{
		}

		public virtual bool OnBeforeUpdate(AppInstance appInstance, AppInstanceSettings settings, out Exception exception)
		{
			exception = null;
			return true;
		}

		public virtual bool Update(AppInstance appInstance, AppInstanceSettings settings, out Exception exception)
		{
			exception = null;
			return true;
		}

		public virtual void OnAfterUpdate(AppInstance appInstance, AppInstanceSettings settings, bool succeeded, out Exception exception)
		{
			exception = null;
		}

		/// <summary>
		/// False leaves the file out of the extraction.
		/// </summary>
		public virtual bool OnBeforeExtractFile(string fileName)
		{
			return true;
		}

		public virtual void OnAfterExtractFile(string fileName)
		{
		}
	}

	/// <summary>
	/// Progress of a template extraction, in percent.
	/// </summary>
	public delegate void InstallationProcessCallBack(int percent);
}
