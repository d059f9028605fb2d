/*
 * Reads data from a remote marking service over HTTP, signing in with a certificate and then
 * fetching either one JSON object or a paged JSON list. Most public loaders follow the same path:
 * they resolve the certificate thumbprint by ref through CertificateHelper, call TryLogin, then
 * call GetObject or GetList. Every request goes through GetWebClient over the single _container
 * field, so the session cookies set at sign-in carry over to later requests. Network steps run
 * inside Trying, which retries them. GetApplicantsHint is the exception: it skips sign-in and
 * retries, and returns an empty list on any failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Alnotor.Core;
using Alnotor.Parsing;
using MelleVia.KIZ.IO.Helpers;
using MelleVia.KIZ.IO.Marcyronia;
using MelleVia.KIZ.IO.Web;
using HtmlAgilityPack;
using Newtonsoft.Json.Linq;

namespace MelleVia.KIZ.IO {
	public class MarkingWebInteractionService : IMarkingWebInteractionService {
		/// <summary>
		/// Every WebClientEx built in GetWebClient shares this container, so sign-in cookies
		/// persist across calls. A failed sign-in check replaces it.
		/// </summary>
		private CookieContainer _container;
		/// <summary>
		/// Set only when the organization endpoint answers with a JSON object, letting TryLogin
		/// skip a full sign-in.
		/// </summary>
		private bool _wasSuccessfulLogin;

		public MarkingWebInteractionService() {
			_container = new CookieContainer();
		}

		public List<KIZFromGISM> LoadAllKIZes(ref string cerThumbprint, ILog log, Action<double> progressInPercent) {
			return LoadAll<KIZFromGISM>(ref cerThumbprint, "https://alpha.cibp-marcyronia.ru/v2/cises/?page={0}&count={1}", log, progressInPercent);
		}

		public List<StockedUnmarckedKIZFromGISM> LoadAllStockedUnmarckedKIZ(ref string cerThumbprint, ILog log, Action<double> progressInPercent) {
			return LoadAll<StockedUnmarckedKIZFromGISM>(ref cerThumbprint, "https://alpha.cibp-marcyronia.ru/v2/poscashier/sale/?page={0}&count={1}", log, progressInPercent);
		}

		public List<StockedMarkedKizFromGism> LoadAllStockedMarkedKiz(ref string cerThumbprint, ILog log, Action<double> progressInPercent) {
			return LoadAll<StockedMarkedKizFromGism>(ref cerThumbprint, "https://alpha.cibp-marcyronia.ru/v2/poscashier/sold/?page={0}&count={1}", log, progressInPercent);
		}


		/// <summary>
		/// CertificateHelper may rewrite cerThumbprint through ref, and the caller sees that value
		/// too. Sign-in must happen before GetList, because the list requests depend on the cookies
		/// in _container.
		/// </summary>
		public List<T> LoadAll<T>(ref string cerThumbprint, string urlFormate, ILog log, Action<double> progressInPercent) {
			var cert = string.Empty;
			CertificateHelper.GetCerteficate(ref cerThumbprint);
			cert = cerThumbprint;
			TryLogin(cert, log);
			return GetList<T>(cert, urlFormate, log, progressInPercent);
		}

		/// <summary>
		/// With a cached login, one probe of the organization endpoint decides what happens: a JSON
		/// object returns early, and anything else clears the flag and falls through to Login.
		/// </summary>
		private void TryLogin(string cerThumbprint, ILog log) {
			if (_wasSuccessfulLogin) {
				GetWebClient(delegate(WebClientEx client) {
					var response = client.DownloadString("https://alpha.cibp-marcyronia.ru/v2/organization/");

					_wasSuccessfulLogin = IsValidJSON(response);
				});

				if (_wasSuccessfulLogin) return;
			}
			Login(cerThumbprint, log);
		}

		/// <summary>
		/// Reads the uuid field from the sign-in page, signs it with the certificate, and posts the
		/// form. It then confirms success by reading the organization endpoint as JSON. Trying
		/// retries the whole sequence, and the final failure is logged and rethrown with a prefixed
		/// message.
		/// </summary>
		private void Login(string cerThumbprint, ILog log) {
			GetWebClient(delegate(WebClientEx client) {
				try {
					Trying(delegate {
						var loginPage = client.DownloadString("https://alpha.cibp-marcyronia.ru/v2/auth/simpleSignIn/");
						var document = new HtmlDocument();
						document.LoadHtml(loginPage);

						// If the page has no element with id uuid, this line throws and the
						// attempt counts as one failed try.
						var uuid = document.GetElementbyId("uuid").GetAttributeValue("value", "").Trim();
						// Line breaks are stripped from the signature before URL-escaping so it
						// fits in a single form field.
						var dataString =
							Uri.EscapeDataString(CriptoPROCSPWrapper.InternalSignText(uuid, cerThumbprint).Replace("\r\n", "").Trim());

						// Clearing first means the post carries only the form content type.
						client.Headers.Clear();
						client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";

						// The placeholders are out of order on purpose, so the body reads uuid,
						// then signature, then the thumbprint sent as inn.
						var fullDataString = string.Format("uuid={1}&data={0}&inn={2}", dataString, uuid, cerThumbprint);

						var azaza = client.UploadString("https://alpha.cibp-marcyronia.ru/v2/auth/simpleSignIn/", fullDataString);

						var jsonRespond2 = client.DownloadString("https://alpha.cibp-marcyronia.ru/v2/organization/");

						if (IsValidJSON(jsonRespond2)) {
							_wasSuccessfulLogin = true;
							return;
						}

						// Failure discards the cookies so the next attempt starts fresh. The
						// client still references the old container, so it is repointed here.
						_container = new CookieContainer();
						client.CookieContainer = _container;

						throw new InvalidOperationException("Не получилось залогиниться успешно");
					}, log);
				}
				catch (Exception ex) {
					var message = "Не получилось выполнить вход: " + ExceptionHelper.GetLastMessage(ex);
					log.Write(message, ex);
					throw new Exception(message, ex);
				}
			});
		}

		/// <summary>
		/// Only a JSON object counts as valid. An array or an HTML page makes JObject.Parse throw,
		/// which gives false.
		/// </summary>
		private bool IsValidJSON(string jsonData) {
			try {
				var obj = JObject.Parse(jsonData);
				return obj != null;
			}
			catch {
				return false;
			}
		}

		/// <summary>
		/// Makes up to ten attempts, 300 ms apart, logging each failure with its attempt number.
		/// Cancellation is rethrown at once without a retry. After the tenth failure, the last
		/// exception is thrown.
		/// </summary>
		private void Trying(System.Action action, ILog log) {
			Exception exception = null;
			for (var i = 0; i < 10; i++) {
				try {
					action();
					return;
				}
				catch (OperationCanceledException) {
					throw;
				}
				catch (Exception ex) {
					exception = ex;
					log.Write(@"Попытка " + (i + 1), ex);
					Thread.Sleep(300);
				}
			}
			throw exception;
		}

		/// <summary>
		/// Creates a new client per call over the current _container and disposes it when the
		/// action returns. UTF-8 is set so that non-ASCII response text decodes correctly.
		/// </summary>
		private void GetWebClient(Action<WebClientEx> action) {
			using (var client = new WebClientEx(_container)) {
				client.Encoding = Encoding.UTF8;

				action.Invoke(client);
			}
		}

		/// <summary>
		/// result is assigned only after the full parse, so any failure leaves the empty list in
		/// place. The failure is logged together with the raw response.
		/// </summary>
		public List<IApplicantFromGISM> GetApplicantsHint(string partOfAnyField, ILog log) {
			var result = new List<IApplicantFromGISM>();
			var jsonRespond = "";
			try {
				GetWebClient(delegate(WebClientEx client) {
					var responce = client.DownloadString(string.Format("https://alpha.cibp-marcyronia.ru/v2/dictionaries/organizations/?startWith={0}&orgtype=participant&regions=770000000000", partOfAnyField));

					jsonRespond = responce;
					var array = JObject.Parse(responce);
					result = array["results"].Select(item => (IApplicantFromGISM) item.ToObject<ApplicantFromGISM>()).ToList();
				});
			}
			catch (Exception ex) {
				GetApplicantsHintLog(log, jsonRespond, ex);
			}

			return result;
		}


		private void GetApplicantsHintLog(ILog log, string jsonRespond, Exception ex) {
			log.Write(@"Не получилось загрузить участников. Ответ сервера " + jsonRespond, ex);
		}

		public List<IApplicantFromGISM> LoadAllApplicants(ref string cerThumbprint, ILog log, Action<double> progressInPercent) {
			CertificateHelper.GetCerteficate(ref cerThumbprint);
			var cert = cerThumbprint;
			TryLogin(cert, log);
			// The pages are deserialized as the concrete ApplicantFromGISM type, then cast to the
			// interface list.
			return GetList<ApplicantFromGISM>(cert, "https://alpha.cibp-marcyronia.ru/v2/organization/all/?page={0}&count={1}", log, progressInPercent).Cast<IApplicantFromGISM>().ToList();
		}

		public CompanyInfoFromGISM GetCompanyInfo(ref string cerThumbprint, ILog log) {
			CertificateHelper.GetCerteficate(ref cerThumbprint);
			var cert = cerThumbprint;
			TryLogin(cert, log);

			return GetObject<CompanyInfoFromGISM>(cert, "https://alpha.cibp-marcyronia.ru/v2/organization/", log);
		}

		public ProductionInfoFromGISM GetProductionInfo(ref string cerThumbprint, string gtin, ILog log) {
			ProductionInfoFromGISM result = null;

			var cert = string.Empty;
			CertificateHelper.GetCerteficate(ref cerThumbprint);
			cert = cerThumbprint;
			TryLogin(cert, log);

			var url = string.Format("https://alpha.cibp-marcyronia.ru/v2/production/{0}", gtin);

			result = GetObject<ProductionInfoFromGISM>(cert, url, log);

			// A product returned with an empty GTIN is treated as not found.
			if (string.IsNullOrEmpty(result.GTIN))
				result = null;

			return result;
		}

		/// <summary>
		/// Written from its caller (001's KIZExchangeService): the KIZ's track history, signed in and read page by page as
		/// the other lists are.
		/// </summary>
		public List<KIZTrackInfo> GetKIZTrackInfo(ref string cerThumbprint, string kiz, ILog log, Action<double> progressInPercent) {
			CertificateHelper.GetCerteficate(ref cerThumbprint);
			var cert = cerThumbprint;
			TryLogin(cert, log);
			return GetList<KIZTrackInfo>(cert, "https://alpha.cibp-marcyronia.ru/v2/cises/" + Uri.EscapeDataString(kiz) + "/history/?page={0}&count={1}", log, progressInPercent);
		}

		/// <summary>
		/// One retried download and deserialization. If every attempt fails, the exception from
		/// Trying propagates to the caller.
		/// </summary>
		private T GetObject<T>(string cerThumbprint, string url, ILog log) {
			var result = default(T);
			GetWebClient(delegate(WebClientEx client) {
				Trying(delegate {
					var responce = client.DownloadString(url);

					result = Newtonsoft.Json.JsonConvert.DeserializeObject<T>(responce);
				}, log);
			});

			return result;
		}

		/// <summary>
		/// Requests pages 1, 2, 3 and so on, 1000 items each, until a page returns no results. For
		/// example, 2500 items come back as 1000, 1000 and 500, and page 4 returns 0, which stops
		/// the loop.
		/// </summary>
		private List<T> GetList<T>(string cerThumbprint, string urlFormat, ILog log, Action<double> progressInPercent) {
			var result = new List<T>();
			GetWebClient(delegate(WebClientEx client) {
				var countOnPage = 0;
				var pageNum = 1;
				do {
					countOnPage = 0;
					Trying(delegate {
						var responce = client.DownloadString(string.Format(urlFormat, pageNum, 1000));

						var jsonResult = JObject.Parse(responce);

						var list = jsonResult["results"].Select(item => item.ToObject<T>()).ToList();
						countOnPage = list.Count;
						result.AddRange(list);

						// Reports items gathered so far against the server's totalCount; for
						// example, 1000 of 2500 reports 40. The report is skipped when there is no
						// callback or no totalCount. It is also skipped when totalCount is zero,
						// which avoids dividing by zero.
						if (progressInPercent != null && jsonResult["totalCount"] != null) {
							var totalCount = int.Parse(jsonResult["totalCount"].ToString());
							if (totalCount != 0) {
								progressInPercent(100.0d * result.Count / totalCount);
							}
						}
					}, log);
					// Runs only after a successful page, since a page that fails every try throws
					// out of the loop.
					pageNum = pageNum + 1;
				} while (countOnPage > 0);
			});

			return result;
		}
	}
}
