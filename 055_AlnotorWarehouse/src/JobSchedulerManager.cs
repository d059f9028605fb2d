/*
 * Reads numbered scheduled-job settings, checks each job's method by reflection and registers the
 * valid jobs with one ScheduleService before starting it. InitSchedulerService gets the job list
 * from GetScheduledJobsParams, filters it through IsValidJobMethod, adds each job and calls
 * StartService. The scan reads every key through GetJobValue, which uses the instance's cached
 * settings and the application config. Two flags shared by GetJobValue and the scan decide which
 * of those sources is consulted, and the scan resets them when it starts. UninitSchedulerService
 * stops the service.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using Alnotor.Infrastructure;
using Alnotor.Warehouse.Scheduler;
using System.Reflection;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Менеджер для запуска задач по расписанию
	/// </summary>
	public class JobSchedulerManager
	{
		/// <summary>
		/// Created on the first InitSchedulerService call and reused by later ones; it is null
		/// until then, so Service also returns null before initialization.
		/// </summary>
		private ScheduleService schedulerService;
		/// <summary>
		/// Set when a required key was missing from the cached settings before any string came from
		/// them; from then on, while customValuesExist is false, GetJobValue reads only
		/// AppSettings.
		/// </summary>
		private bool customTryied = false;
		/// <summary>
		/// Set once the cached settings returned a string; from then on GetJobValue always asks the
		/// cache, and a key the cache lacks yields an empty value without reading AppSettings.
		/// </summary>
		private bool customValuesExist = false;

		/// <summary>
		/// Сервис, определенный в менеджере
		/// </summary>
		public ScheduleService Service 
		{ 
			get { return schedulerService; } 
		}

		#region ScheduleJob Parse
		/// <summary>
		/// Проверка строки с именем метода на правильность и существование в сборке
		/// </summary>
		private bool IsValidJobMethod(string method)
		{
			// Accepts "Type.Method", where Type is a short type name (Type.Name, no namespace)
			// looked up in the assemblies already loaded into the AppDomain. Method must be a
			// static method, public or not, on that type; instance methods are not found with
			// these flags.
			bool isValid = false;

			if (!String.IsNullOrEmpty(method))
			{
				string[] arr = method.Split('.');
				// A name without a dot fails here; parts past the second are ignored, so
				// "Jobs.Run.Extra" is checked as type Jobs, method Run.
				if (arr != null && arr.Length >= 2)
				{
					AppDomain currentDomain = AppDomain.CurrentDomain;
					Assembly[] loadedAssemblies = currentDomain.GetAssemblies();
					bool foundMethod = false;
					foreach (Assembly a in loadedAssemblies)
					{
						if (foundMethod)
							break;

						// GetTypes can throw for an assembly whose types fail to load; the
						// types that did load are still searched.
						Type[] arrTypes;
						try { arrTypes = a.GetTypes(); }
						catch (ReflectionTypeLoadException ex) { arrTypes = ex.Types; }
						if (arrTypes != null)
						{
							foreach (Type t in arrTypes)
							{
								if (foundMethod)
									break;

								if (t != null && t.Name == arr[0])
								{
									MethodInfo mi = t.GetMethod(arr[1], BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
									if (mi != null)
									{
										isValid = true;
										foundMethod = true;
									}
								}
							}
						}
					}
				}
			}

			return isValid;
		}
		#endregion

		#region JobScheduler

		/// <summary>
		/// Запуск задач по расписанию
		/// </summary>
		/// <param name="appInstance"></param>
		public void InitSchedulerService(AppInstance appInstance)
		{
			try
			{
				if (schedulerService == null)
					schedulerService = new ScheduleService();

				List<JobParam> listParam = GetScheduledJobsParams(appInstance);
				if (listParam != null && listParam.Count > 0)
				{
					foreach (JobParam param in listParam)
					{
						// Jobs whose method is not found are skipped without a log entry; the rest
						// are added in scan order.
						if (IsValidJobMethod(param.Method))
						{
							// Необходимо проверить валидность имени метода из конфига
							// При попытке найти в сборке несуществующий метод будет выдаваться ошибка
							schedulerService.AddJob(param.Method, param.Id, param.StartTime, param.EndTime, param.Period, param.Params);
						}
					}
				}

				schedulerService.StartService();
			}
			catch (Exception e)
			{
				// An exception anywhere above is logged and swallowed; because StartService is the
				// last step, a failure before it means this call never starts the service.
				Log.Write("Ошибка при старте службы задач по расписанию", e);
			}
		}

		/// <summary>
		/// Остановка задач по расписанию
		/// </summary>
		public void UninitSchedulerService()
		{
			try
			{
				if (schedulerService != null)
					schedulerService.StopService();
			}
			catch (Exception e)
			{
				Log.Write("Ошибка при остановке службы задач по расписанию", e);
			}
		}

		/// <summary>
		/// Найти параметр конфигурации 
		/// </summary>
		/// <param name="name">Имя параметра</param>
		/// <param name="appInstance">Текущий экземпляра создаваемого сервера</param>
		/// <param name="need">Признак "обязательное значение"</param>
		/// <returns>Строковое значение параметра или пустая строка, если значение не найдено</returns>
		private string GetJobValue(string name, AppInstance appInstance, bool need = false)
		{
			// The value stays empty for an empty name or a caught exception, but a key missing
			// from AppSettings gives null, so callers test with String.IsNullOrEmpty.
			string value = String.Empty;
			try
			{
				if (!String.IsNullOrEmpty(name))
				{
					// When neither flag is set, the cache is tried and AppSettings is the
					// fallback. With customValuesExist set, only the cache is used; with
					// customTryied set alone, only AppSettings is read. For example, a first
					// required key missing from the cache sets customTryied, so the later keys of
					// that scan come from AppSettings.
					if (customValuesExist || !customTryied)
					{
						object result = appInstance.CacheSettings.LocalGetValue(name);

						if (result == null)
						{
							if (need && !customValuesExist)
								customTryied = true;

							if (!customValuesExist)
								value = ConfigurationManager.AppSettings[name];
						}
						else
						{
							// A cached value that is not a string is not used; the key is read
							// from AppSettings instead.
							if (result is string)
							{
								value = result as string;
								customValuesExist = true;
							}
							else
								value = ConfigurationManager.AppSettings[name];

							if (need && String.IsNullOrEmpty(value) && !customValuesExist)
								customTryied = true;
						}
					}
					else
						value = ConfigurationManager.AppSettings[name];
				}
			}
			catch (Exception e)
			{
				Log.Write("Ошибка при чтении параметра задачи по расписанию", e);
			}

			return value;
		}

		/// <summary>
		/// Класс для сбора параметров задачи по расписанию
		/// </summary>
		private class JobParam
		{
			public string Id;
			public string Method;
			/// <summary>
			/// Null when the setting is absent or does not match "yyyyMMdd HH:mm"; EndTime follows
			/// the same rule.
			/// </summary>
			public DateTime? StartTime;
			public DateTime? EndTime;
			/// <summary>
			/// Whole minutes from the ScheduledJobPeriod_ setting, e.g. "90" gives 1 h 30 min; zero
			/// when the setting is absent or not an integer.
			/// </summary>
			public TimeSpan Period;
			public System.Collections.Generic.Dictionary<string, string> Params;
		} 

		/// <summary>
		/// Получить набор задач по расписанию
		/// </summary>
		/// <param name="appInstance">Текущий экземпляр сервера</param>
		/// <returns>Набор параметров задач в классе JobParams</returns>
		private List<JobParam> GetScheduledJobsParams(AppInstance appInstance)
		{
			// Job N is read from keys such as ScheduledJobId_N; if that id is empty, the keys
			// suffixed with "_" + appInstance.Id are tried instead. The scan stops at the first N
			// where neither form gives an id, or where an id has no method, so numbering must run
			// without gaps across both forms.
			List<JobParam> listParam = new List<JobParam>();

			int cntr = 0;
			bool stop = false;
			while (!stop)
			{
				cntr++;
				if (cntr == 1)
				{
					customTryied = false;
					customValuesExist = false;
				}
				string parName = "ScheduledJobId_" + cntr.ToString();
				string parMethod = "ScheduledJobMethod_" + cntr.ToString();
				string parStartTime = "ScheduledJobStartTime_" + cntr.ToString();
				string parEndTime = "ScheduledJobEndTime_" + cntr.ToString();
				string parPeriod = "ScheduledJobPeriod_" + cntr.ToString();
				string parParamNames = "ScheduledJobParamNames_" + cntr.ToString();
				string id = GetJobValue(parName, appInstance, true);
				if (!String.IsNullOrEmpty(id))
				{
					string method = GetJobValue(parMethod, appInstance, true);
					if (!String.IsNullOrEmpty(method))
					{
						DateTime? startTime = null;
						try
						{
							startTime = DateTime.ParseExact(GetJobValue(parStartTime, appInstance), "yyyyMMdd HH:mm", CultureInfo.InvariantCulture);
						}
						catch (Exception) { }

						TimeSpan period = TimeSpan.Zero;
						try
						{
							period = TimeSpan.FromMinutes(Int32.Parse(GetJobValue(parPeriod, appInstance)));
						}
						catch (Exception) { }

						DateTime? endTime = null;
						try
						{
							endTime = DateTime.ParseExact(GetJobValue(parEndTime, appInstance), "yyyyMMdd HH:mm", CultureInfo.InvariantCulture);
						}
						catch (Exception) { }

						Dictionary<string, string> dict = new Dictionary<string, string>();
						try
						{
							string paramNames = GetJobValue(parParamNames, appInstance);
							if (!String.IsNullOrEmpty(paramNames))
							{
								// Names are separated by ';', and empty entries such as a trailing
								// ';' are skipped. A repeated name makes Add throw, which ends the
								// loop but keeps the entries already added.
								string[] arr = paramNames.Split(';');
								if (arr != null)
								{
									foreach (string parName1 in arr)
									{
										if (parName1 != null && !String.IsNullOrEmpty(parName1))
										{
											string val = GetJobValue(parName1, appInstance);
											dict.Add(parName1, val);
										}
									}
								}
							}
						}
						catch (Exception) { }

						JobParam param = new JobParam();

						param.Id = id;
						param.Method = method;
						param.StartTime = startTime;
						param.EndTime = endTime;
						param.Period = period;
						param.Params = dict;

						listParam.Add(param);

					}
					else
					{
						// An id without a method ends the whole scan; the instance-suffixed keys
						// are not tried for this N.
						stop = true;
					}
				}
				else
				{
					// The flags are reset again because the failed lookup of ScheduledJobId_1 just
					// above, made with need = true, may already have set customTryied.
					if (cntr == 1)
					{
						customValuesExist = false;
						customTryied = false;
					}
					parName = "ScheduledJobId_" + cntr.ToString() + "_" + appInstance.Id;
					parMethod = "ScheduledJobMethod_" + cntr.ToString() + "_" + appInstance.Id;
					parStartTime = "ScheduledJobStartTime_" + cntr.ToString() + "_" + appInstance.Id;
					parEndTime = "ScheduledJobEndTime_" + cntr.ToString() + "_" + appInstance.Id;
					parPeriod = "ScheduledJobPeriod_" + cntr.ToString() + "_" + appInstance.Id;
					parParamNames = "ScheduledJobParamNames_" + cntr.ToString() + "_" + appInstance.Id;
					id = GetJobValue(parName, appInstance, true);
					if (!String.IsNullOrEmpty(id))
					{
						string method = GetJobValue(parMethod, appInstance, true);
						if (!String.IsNullOrEmpty(method))
						{
							DateTime? startTime = null;
							try
							{
								startTime = DateTime.ParseExact(GetJobValue(parStartTime, appInstance), "yyyyMMdd HH:mm", CultureInfo.InvariantCulture);
							}
							catch (Exception) { }

							TimeSpan period = TimeSpan.Zero;
							try
							{
								period = TimeSpan.FromMinutes(Int32.Parse(GetJobValue(parPeriod, appInstance)));
							}
							catch (Exception) { }

							DateTime? endTime = null;
							try
							{
								endTime = DateTime.ParseExact(GetJobValue(parEndTime, appInstance), "yyyyMMdd HH:mm", CultureInfo.InvariantCulture);
							}
							catch (Exception) { }

							Dictionary<string, string> dict = new Dictionary<string, string>();
							try
							{
								string paramNames = GetJobValue(parParamNames, appInstance);
								if (!String.IsNullOrEmpty(paramNames))
								{
									string[] arr = paramNames.Split(';');
									if (arr != null)
									{
										foreach (string parName1 in arr)
										{
											if (parName1 != null && !String.IsNullOrEmpty(parName1))
											{
												string val = GetJobValue(parName1, appInstance);
												dict.Add(parName1, val);
											}
										}
									}
								}
							}
							catch (Exception) { }

							JobParam param = new JobParam();

							param.Id = id;
							param.Method = method;
							param.StartTime = startTime;
							param.EndTime = endTime;
							param.Period = period;
							param.Params = dict;

							listParam.Add(param);
						}
						else
						{
							stop = true;
						}
					}
					else
					{
						stop = true;
					}
				}
			}

			// Empty when job 1 is found in neither key form.
			return listParam;
		} 
		#endregion
	}
}
