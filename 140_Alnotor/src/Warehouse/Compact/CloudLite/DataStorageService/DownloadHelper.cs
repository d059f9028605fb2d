/*
 * Downloads one packed content file through the given WebClient, unpacks it into the meta info's
 * output folder and reports progress to the current exchanger, blocking the calling thread until
 * the transfer ends. The attempt is registered with EntityVersionsManager first, and the version
 * is marked succeeded only after a completed download with no error and no cancellation. The
 * ContentFileMetaInfo supplies the progress texts and the hooks: a release delegate attached to
 * the static WebClient event during the call, a finally callback, and a before-success callback.
 * Returns false on error or cancellation, and rethrows unexpected exceptions after reporting an
 * error state.
 */
using Alnotor.Net;
using Alnotor.Platform.Exchange.ViewModels;
using Alnotor.Warehouse.Compact.Exchanging;

using System;
using System.Collections.Generic;
using System.Threading;

namespace Alnotor.Warehouse.Compact.CloudLite.DataStorageService
{
	class DownloadHelper
	{
		/// <summary>
		/// Key under which the zip file name is passed in the extra-data dictionary of
		/// DownloadWithUnpackFileAsync.
		/// </summary>
		public const string ZIP_FILE_NAME = "ZipFileName";

		public static bool LoadFromZipInternalApi(
			WebClient downloader, ContentFileMetaInfo metaInfo, int fileDownloadCounter, ContentFileInfo contentFileInfo, bool auto)
		{
			// Passes a null download address, so contentFileInfo.DownloadPath is used unchanged.
			return LoadFromZipInternalApi(downloader, metaInfo, fileDownloadCounter, contentFileInfo, auto, null);
		}

		public static bool LoadFromZipInternalApi(WebClient downloader, ContentFileMetaInfo metaInfo, int fileDownloadCounter, ContentFileInfo contentFileInfo, bool auto, string downloadAddress)
		{
			try
			{
                // Captured once, so the attempt registration and the later success record share
                // the same timestamp.
                var downloadStarted = DateTime.UtcNow;
				string zipFileName = contentFileInfo.GetDownloadFileNameWithoutPath();
				EntityVersionsManager.Instance.RegisterDownloadAttempt(contentFileInfo.FileName, zipFileName, downloadStarted);

                WebClient.DownloadAsyncResult downloadingResult = null;

                // Removing first keeps the delegate from being attached twice to the static event;
                // removing a handler that is not attached does nothing.
                WebClient.NeedReleaseDownloadFile -= metaInfo.ReleaseFileDelegate;
                WebClient.NeedReleaseDownloadFile += metaInfo.ReleaseFileDelegate;
				try
				{
					int pingCounter = 0;
                    string downloadPath = contentFileInfo.DownloadPath;
                    if (!String.IsNullOrEmpty(downloadAddress))
                    {
                        downloadPath = DataExchanging.CombineUries(downloadAddress, contentFileInfo.DownloadPath);
                    }

					downloadingResult = downloader.DownloadWithUnpackFileAsync(
                        downloadPath, metaInfo.OutputFolder, false, null, new Dictionary<string, object>() { { ZIP_FILE_NAME, zipFileName } });

					// Polls every 500 ms. An abort request on the exchanger cancels the download,
					// and the loop ends once the result reports completion, an error or
					// cancellation.
					while (!downloadingResult.IsCompleted && !downloadingResult.IsError && !downloadingResult.Canceled)
					{
						DataStorage.OnStarted(metaInfo.OnStartedEventText);
						if (AdvDataExchanger.CurrentExchanger.Aborting)
							downloader.CancelAsync();
						Thread.Sleep(500);
						pingCounter++;
						// Progress is reported on every fourth pass, about every two seconds.
						if (pingCounter == 4)
						{
							pingCounter = 0;
							var args = new ExchangeEventArgs(fileDownloadCounter, metaInfo.ProgressText, true,
							                                 downloader.ProgressPercentage,
							                                 ExchangeMessageState.Process);
						    args.Speed = downloader.SpeedStr;
                            var timeRemaining = downloader.TimeRemaining;
						    // MaxValue means there is no estimate, which is shown as blank;
						    // otherwise the span is formatted as a clock time, so 1 h 5 min 3 s
						    // becomes 01:05:03.
						    if (timeRemaining == TimeSpan.MaxValue)
						    {
						        args.TimeRemaining = "";
						    }
						    else
						    {
						        args.TimeRemaining = new DateTime(timeRemaining.Ticks).ToString("HH:mm:ss");
						    }
							AdvDataExchanger.CurrentExchanger.SetExchangeState(args);
						}
					}
					if (downloadingResult.IsCompleted && !downloadingResult.IsError && !downloadingResult.Canceled)
					{
						var args = new ExchangeEventArgs(fileDownloadCounter, metaInfo.ProgressText, true, 100,
						                                 ExchangeMessageState.OK);
						AdvDataExchanger.CurrentExchanger.SetExchangeState(args);
					}
				}
				finally
				{
					// Runs even if polling throws, so the release delegate is detached and
					// FinallyCallback runs however the download ends.
					DataStorage.OnFinished(metaInfo.OnStartedEventText, true);
                    WebClient.NeedReleaseDownloadFile -= metaInfo.ReleaseFileDelegate;
                    if (metaInfo.FinallyCallback != null)
						metaInfo.FinallyCallback();
				}
				if (downloadingResult.IsError)
				{
					Log.Write(metaInfo.OnStartedEventText, downloadingResult.Error);
					AdvDataExchanger.CurrentExchanger.SetExchangeState(fileDownloadCounter, metaInfo.ProgressText, true,
					                                                   downloader.ProgressPercentage,
					                                                   ExchangeMessageState.Error);
					return false;
				}
				// The loop exits only on completion, error or cancellation, and errors have
				// already returned above, so this covers a cancelled download.
				if (downloadingResult.Canceled || !downloadingResult.IsCompleted)
				{
					AdvDataExchanger.CurrentExchanger.SetExchangeState(fileDownloadCounter, metaInfo.ProgressText, true,
					                                                   downloader.ProgressPercentage,
					                                                   ExchangeMessageState.Canceled);
					return false;
				}

				if (metaInfo.BeforeSuccessCallback != null) metaInfo.BeforeSuccessCallback();

				EntityVersionsManager.Instance.SetVersionSucceeded(contentFileInfo.FileName, contentFileInfo.Version, zipFileName, downloadStarted);

				return true;
			}
			catch (Exception)
			{
				// downloader may be null here, in which case progress is reported as 0 before the
				// exception is rethrown.
				var percentage = downloader != null ? downloader.ProgressPercentage : 0;
				AdvDataExchanger.CurrentExchanger.SetExchangeState(fileDownloadCounter, metaInfo.ProgressText, true,
				                                                   percentage,
				                                                   ExchangeMessageState.Error);
				throw;
			}
		}
	}
}
