/*
 * Base of the invokable methods. Invoke checks that it received an InvokeArgs, then does one of
 * two things: it forwards the whole call to another application instance over HTTP, or it runs the
 * subclass's InvokeInternal and copies that subclass's Result-marked properties into the
 * InvokeResult. Exceptions from either path are caught, logged and returned as an ErrorMessage
 * argument rather than thrown, and the run time is logged in every case. Subclasses report failure
 * by throwing and success by setting their result properties.
 */
using Alnotor.Connectivity.Marcyronia.Model;
using Alnotor.ZalvaVik.Managers;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    public abstract class InvokeCommon
    {
        public MarcyroniaConnector MarcyroniaConnector { get; set; }

        protected abstract void InvokeInternal(Warehouse.InvokeArgs args);

        public Warehouse.InvokeResult Invoke(object args)
        {
            var result = new Warehouse.InvokeResult();
            // Stays null when validation fails, so the finally block logs an empty elapsed time
            // for such calls.
            Stopwatch watch = null;
            Warehouse.InvokeArgs inputArgs = null;
            try
            {
                if (args == null)
                {
                    throw new ArgumentNullException("args");
                }
                if (!(args is Warehouse.InvokeArgs))
                {
                    throw new ArgumentException($"Вызов метода не возможен. Не опознаный тип аргументов");
                }
                inputArgs = args as Warehouse.InvokeArgs;
                if (inputArgs == null)
                {
                    throw new ArgumentException($"Вызов метода не возможен. Аргументы метода равны null");
                }

                watch = new Stopwatch();
                watch.Start();
                //В случае, если тип находиться в другом приложении, переадресуем выполнение метода на нужный сервер
                if (NeedRederectMethod)
                {
                    // The remote InvokeResult replaces the local one, and SetResultProperty does
                    // not run on this path.
                    result = InvokeExternal(inputArgs);
                }
                else
                {
                    //Выполняем внутренний метод
                    InvokeInternal(inputArgs);
                    //Установить в результат параметры звонка
                    SetResultProperty(result);
                }
                //Если ошибки нет, установить статус получение в true
                result.Result = true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteError(ex);
                // Failures from either path end up here, including a failed remote call. Result is
                // not set to true, and the message is returned as ErrorMessage.
                result.AddArg("ErrorMessage", ex.Message);
            }
            finally
            {
                watch?.Stop();
                LogHelper.WriteInformation($"Выполнение метода: {ReflectionHelper.GetMethodName(GetType())}. За время {watch?.Elapsed.TotalSeconds} сек.");
            }
            return result;
        }

        /// <summary>
        /// Нужно ли переадресовать метод на другое приложение
        /// </summary>
        private bool NeedRederectMethod
        {
            get
            {
                var result = false;
                //Подготавливаемся к выполнению метода
                if (ReflectionHelper.IsRederectionMethod(GetType()))
                {
                    // GetRequiredService throws when IAppInstanceAccessor is not registered, so a
                    // marked method fails instead of running locally.
                    var accessor = MarcyroniaConnector.ServiceProvider.GetRequiredService<IAppInstanceAccessor>();
                    // Redirection needs a non-empty ServerRederectUrl that is not among this
                    // instance's own connection strings; e.g. an empty URL keeps the call local.
                    if (accessor != null &&
                        accessor.AppInstance != null &&
                        !String.IsNullOrEmpty(MarcyroniaConnector.ServerRederectUrl) &&
                        !accessor.AppInstance.GetAllConnectionStrings().ToList().Contains(MarcyroniaConnector.ServerRederectUrl))
                    {
                        result = true;
                    }
                }
                return result;
            }
        }

        protected Warehouse.InvokeResult InvokeExternal(Warehouse.InvokeArgs args)
        {
            var type = GetType();
            var reqDataMessage = new Model.RederectMessage();
            reqDataMessage.Method = ReflectionHelper.GetMethodName(type);
            // The flag is added to the caller's argument collection before serialisation, so it
            // travels with the request.
            args.AddArg("IsRederected", true);
            reqDataMessage.RequestData = Base64Helper.Convert(MarcyroniaConnector.XmlSerializer.Serialize(args));
            var rederectionTimeout = ReflectionHelper.RederectionMethodTimeout(type);
            // Blocks on .Result until the POST finishes, using the timeout that ReflectionHelper
            // gives for this type.
            var result = MarcyroniaConnector.WebRequestManager.Execute<RederectMessage, RederectMessage>($"{MarcyroniaConnector.ServerRederectUrl}/api/v2/Plugins/RederectionConsumerAPI", "POST", reqDataMessage, rederectionTimeout).Result;
            if (result == null)
            {
                throw new Exception("Ответ от сервера не получен");
            }
            if (result.IsError)
            {
                throw new Exception(result.ErrorMessage);
            }
            if (String.IsNullOrEmpty(result.ResponseData))
            {
                throw new Exception("Результат ответа от сервера не получен");
            }
            // Undoes the request encoding: Base64Helper.Disconvert first, then XML deserialisation
            // into an InvokeResult.
            return MarcyroniaConnector.XmlSerializer.Deserialize<Warehouse.InvokeResult>(Base64Helper.Disconvert(result.ResponseData));
        }

        private void SetResultProperty(Warehouse.InvokeResult result)
        {
            var props = ReflectionHelper.GetProperties(GetType(), InvokePropertyType.Result);
            foreach (var property in props)
            {
                if (property.CanRead)
                {
                    var name = ReflectionHelper.GetPropertyName(property);
                    var val = property.GetValue(this);
                    // Value-type properties box to non-null, so Required can only fail for
                    // reference types; a required bool is always added.
                    if (val == null && ReflectionHelper.IsPropertyRequired(property))
                    {
                        throw new ArgumentException("При формирование результата ответа не получен обязательный параметр - " + name);
                    }
                    result.AddArg(name, val);
                }
            }
        }
    }
}
