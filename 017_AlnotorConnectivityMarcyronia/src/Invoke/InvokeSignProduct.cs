/*
 * Requests the product feed documents for the GTIN taken from the call arguments, then asks the
 * service to sign the first XML of the first feed. Errors reported by either service call are
 * concatenated in one StringBuilder and thrown as a single Exception. No result is written back,
 * so returning without an exception is the only sign of success.
 */
using Alnotor.Connectivity.Marcyronia.Strategies;
using Alnotor.Marcyronia.TrueApiService;
using Alnotor.Warehouse;
using System;
using System.Text;

namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    [InvokeMethod(Name = "ПодписатьТовар")]
    public class InvokeSignProduct : InvokeCommon
    {
        protected override void InvokeInternal(InvokeArgs args)
        {
            var message = new StringBuilder();
            var requestModel = new NK_FEED_DOCUMENT(0, MarcyroniaConnector.DocumentConverter.GetGTIN(args), false);
            var feeds = MarcyroniaConnector.Service.GetFeedProductDocument(requestModel);
            // Errors from all feeds are gathered before any is thrown. One exception therefore
            // lists every feed error, joined with no separator.
            foreach (var feed in feeds)
            {
                if (feed.Errors != null && feed.Errors.Count > 0)
                {
                    foreach (var feedError in feed.Errors)
                    {
                        message.Append(feedError.ToString());
                    }
                }
            }

            if (message.Length > 0)
            {
                throw new Exception(message.ToString());
            }

            // This point is reached only when no feed reported errors. The first XML of the first
            // feed must exist and be non-empty, because it is the only one sent for signing.
            if (feeds.Count == 0 || feeds[0].Xmls == null || feeds[0].Xmls.Count == 0 || string.IsNullOrEmpty(feeds[0].Xmls[0].Xml))
            {
                throw new ArgumentException("Xml document was not receive from request to TrueAPI");

            }

            var getFeed = new NK_FEED_PRODUCT_DOCUMENT_SIGN();
            getFeed.Id = feeds[0].Xmls[0].Id;
            getFeed.Base64Xml = feeds[0].Xmls[0].Xml;
            var signFeeds = MarcyroniaConnector.Service.SignFeedProduct(getFeed);
            if (signFeeds == null)
            {
                throw new ArgumentException("Xml document was not receive from request to TrueAPI");
            }

            if (signFeeds.Errors != null && signFeeds.Errors.Count > 0)
            {
                foreach (var feedError in signFeeds.Errors)
                {
                    message.Append(feedError.ToString());
                }
            }

            // message is empty here unless the signing reply added errors, because any earlier
            // content was already thrown.
            if (message.Length > 0)
            {
                throw new Exception(message.ToString());
            }
        }
    }
}
