/*
 * Turns records from the MelleVia.KIZ.IO layer into COM-visible business objects and typed
 * collections that COM clients read through plain properties. Each item type's internal
 * constructor builds it from one source record, and each collection's internal constructor builds
 * it from a source list, copying field by field and replacing nullable values with fixed defaults.
 * The three item types that implement IKiz get their event history later through
 * IKiz.SetTrackInfo, which builds a KIZTrackInfoCollection. Their event and document properties
 * then read that collection's latest entry. EPC values come from the shared static
 * KIZFromGISM.GetEPC, and each caller logs its failures and returns an empty string instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Alnotor.Warehouse;

using MelleVia.DecodingHelpers;
using MelleVia.KIZ.IO;
using MelleVia.KIZ.IO.Helpers;
using System.Text.RegularExpressions;


namespace CydaLix
{
    /// <summary>
    /// With AutoDual, the COM interface is generated from the public members in declaration order,
    /// and clients bind to the fixed Guid and ProgId. Reordering public members or changing these
    /// attributes can therefore break clients built against the current layout.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("70813558-CC4F-4E15-BBE0-7B2C0DCF682E")]
    [ProgId("CydaLix.KIZFromGISM")]
    public class KIZFromGISM : BusinessObject, IKiz
    {
        /// <summary>
        /// Stays null until IKiz.SetTrackInfo receives a non-null list, so every event property
        /// below checks it for null first.
        /// </summary>
        private KIZTrackInfoCollection _trackInfo;
    
        /// <summary>
        /// COM clients create the object only through this parameterless constructor, which leaves
        /// every property at its default until setters fill it.
        /// </summary>
        public KIZFromGISM()
        {
        }

        /// <summary>
        /// Only code in this assembly can build from a source record. IsMarked becomes false when
        /// the source value is null, and all other fields, nulls included, are copied unchanged.
        /// </summary>
        internal KIZFromGISM(MelleVia.KIZ.IO.KIZFromGISM kiz)
        {
            Kiz = kiz.kiz;
            TidSgtin = kiz.tidsgtin;
            InsertDate = kiz.InsertDate;
            CategoryDescription = kiz.CategoryDescription;
            EmitentName = kiz.EmitentName;
            OwnerName = kiz.OwnerName;
            Claim = kiz.Claim;
            IsMarked = kiz.ismarked ?? false;
            State = kiz.State;
            RowProductName = kiz.ProductName;
            Ation = kiz.ation;
        }

        public string Kiz { get; set; }
        public string TidSgtin { get; set; }
        public DateTime InsertDate { get; set; }
        public string CategoryDescription { get; set; }
        public string EmitentName { get; set; }
        public string OwnerName { get; set; }
        public string Claim { get; set; }
        public bool IsMarked { get; set; }
        public string State { get; set; }
        public string RowProductName { get; set; }
        public string Ation { get; set; }

        /// <summary>
        /// Another name for Kiz, so setting Kiz changes both.
        /// </summary>
        public string SignNum => Kiz;

        /// <summary>
        /// Returns the first run of 24 hex characters anywhere in TidSgtin, in either case. For
        /// example, a run of 30 hex digits yields its first 24. If there is no such run,
        /// Match.Value gives an empty string, not null.
        /// </summary>
        public string TID => Regex.Match(TidSgtin, "[0-9a-fA-F]{24}").Value;

        /// <summary>
        /// This and GTIN are recomputed from TidSgtin through KIZHelper on every read and nothing
        /// is cached, so changing TidSgtin changes TID, SgtinUri, GTIN and EPC together.
        /// </summary>
        public string SgtinUri => KIZHelper.GetURI(TidSgtin);

        public string GTIN => KIZHelper.GetGTIN(TidSgtin);

        /// <summary>
        /// RowProductName may hold markup. The value is parsed as HTML, its text is taken without
        /// tags, entities are decoded and the result is trimmed, so "&lt;b&gt;Coat &amp;amp; hat
        /// &lt;/b&gt;" reads as "Coat &amp; hat". Null or empty input returns null, and the work is
        /// repeated on each read.
        /// </summary>
        public string ProductName
        {
            get
            {
                if (!string.IsNullOrEmpty(RowProductName))
                {
                    var docHtml = new HtmlAgilityPack.HtmlDocument();
                    docHtml.LoadHtml(RowProductName);

                    var innerText = docHtml.DocumentNode.InnerText;
                    // HtmlDecode turns entities left in the text, such as &amp;, into characters,
                    // and Trim drops whitespace left around the removed tags.
                    return System.Net.WebUtility.HtmlDecode(innerText).Trim();
                }
                return null;
            }
        }

        /// <summary>
        /// The three IKiz types all call this shared method. A null or empty URI, or a null decode
        /// result, gives string.Empty without reaching the result. Exceptions from the decoder are
        /// not caught here; the EPC properties catch them.
        /// </summary>
        public static string GetEPC(string sgtinUri)
        {
            if (!string.IsNullOrEmpty(sgtinUri))
            {
                var result = BankDecodingHelper.Instance.DecodeEPCTagIdGs1ISO(sgtinUri, true);
                if (result != null)
                    return result.ResultSgtin.BinaryString;
            }
            return string.Empty;
        }

        /// <summary>
        /// Any exception from deriving the URI or decoding it is logged through AddIn.Log and
        /// returned as "". Callers therefore get "" both for missing input and for a failure, and
        /// cannot tell the two apart.
        /// </summary>
        public string EPC {
            get
            {
                try
                {
                    return GetEPC(SgtinUri);
                }
                catch (Exception ex)
                {
                    AddIn.Log.Write(ex);
                    return "";
                }
            }
        }


        /// <summary>
        /// Null until SetTrackInfo receives a non-null list, so callers must check for null before
        /// iterating.
        /// </summary>
        public KIZTrackInfoCollection TrackInfo => _trackInfo;

        /// <summary>
        /// The collection's latest entry is a separate copy chosen when the collection was built;
        /// it is null when there is no history.
        /// </summary>
        public KIZTrackInfo LastTrackInfo => _trackInfo == null ? null : _trackInfo.LastTrackInfo;

        /// <summary>
        /// Each event property repeats the same check. If the collection or its latest entry is
        /// missing, EventDate gives DateTime.MinValue, EventType gives -1 and the string properties
        /// give "" rather than null. An entry whose source date was null also carries MinValue.
        /// </summary>
        public DateTime EventDate =>
            (_trackInfo == null || _trackInfo.LastTrackInfo == null)
            ? DateTime.MinValue : _trackInfo.LastTrackInfo.EventDate;

        public string EventText =>
            (_trackInfo == null || _trackInfo.LastTrackInfo == null)
            ? "" : _trackInfo.LastTrackInfo.EventText;

        /// <summary>
        /// -1 is returned only when there is no latest entry; a real entry's type passes through
        /// unchanged.
        /// </summary>
        public int EventType =>
            (_trackInfo == null || _trackInfo.LastTrackInfo == null)
            ? -1 : _trackInfo.LastTrackInfo.EventType;

        public string DocId =>
            (_trackInfo == null || _trackInfo.LastTrackInfo == null)
            ? "" : _trackInfo.LastTrackInfo.DocId;

        public string DocType =>
            (_trackInfo == null || _trackInfo.LastTrackInfo == null)
            ? "" : _trackInfo.LastTrackInfo.DocType;

        public string DocCaption =>
            (_trackInfo == null || _trackInfo.LastTrackInfo == null)
                ? "" : _trackInfo.LastTrackInfo.DocCaption;

        public string FullDocCaption =>
            (_trackInfo == null || _trackInfo.LastTrackInfo == null)
            ? "" : _trackInfo.LastTrackInfo.FullDocCaption;

        public string DocState =>
            (_trackInfo == null || _trackInfo.LastTrackInfo == null)
                ? "" : _trackInfo.LastTrackInfo.DocState;

        public string ClientID =>
            (_trackInfo == null || _trackInfo.LastTrackInfo == null)
                ? "" : _trackInfo.LastTrackInfo.ClientID;

        public string ClientCaption =>
            (_trackInfo == null || _trackInfo.LastTrackInfo == null)
                ? "" : _trackInfo.LastTrackInfo.ClientCaption;


        /// <summary>
        /// This explicit implementation is reachable only through an IKiz reference. Clearing the
        /// field first means a null list removes any earlier history, and a non-null list replaces
        /// it rather than merging. An empty list gives an empty collection with no latest entry.
        /// </summary>
        void IKiz.SetTrackInfo(IList<MelleVia.KIZ.IO.KIZTrackInfo> list)
        {
            _trackInfo = null;
            if (list != null)
                _trackInfo = new KIZTrackInfoCollection(list);
        }
    }

    /// <summary>
    /// Typed wrapper over BusinessObjectCollection's List, filled in source order.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("14698601-BD79-49DF-A230-B84092DAB938")]
    [ProgId("CydaLix.KIZFromGISMCollection")]
    public class KIZFromGISMCollection : BusinessObjectCollection
    {
        public KIZFromGISMCollection() { }

        /// <summary>
        /// A null list throws ArgumentNullException. Records are converted in order, so item i
        /// matches source record i.
        /// </summary>
        internal KIZFromGISMCollection(IList<MelleVia.KIZ.IO.KIZFromGISM> list)
        {
            if (list == null) throw new ArgumentNullException("list");
            foreach (var kiz in list)
                Add(new KIZFromGISM(kiz));
        }

        /// <summary>
        /// Returns the position reported by List.Add.
        /// </summary>
        public int Add(KIZFromGISM kiz) { return List.Add(kiz); }
        public int IndexOf(KIZFromGISM kiz) { return List.IndexOf(kiz); }
        public bool Contains(KIZFromGISM kiz) { return List.Contains(kiz); }
        public void Remove(KIZFromGISM kiz) { List.Remove(kiz); }
        /// <summary>
        /// Because of the as cast, an element that is not a KIZFromGISM reads as null instead of
        /// throwing.
        /// </summary>
        public KIZFromGISM this[int index] { get { return List[index] as KIZFromGISM; } }
        /// <summary>
        /// Gives the same result as the indexer, as an ordinary method.
        /// </summary>
        public KIZFromGISM GetItemByIndex(int index) { return this[index]; }
    }

#region Подробности по КиЗу

    /// <summary>
    /// One event from an item's history, holding plain data only.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("648F1218-3B77-4628-873D-E15727996AF4")]
    [ProgId("CydaLix.KIZTrackInfo")]
    public class KIZTrackInfo
    {
        public KIZTrackInfo()
        {
        }

        /// <summary>
        /// Unlike the other source-record constructors, this one is public. A null source EventDate
        /// becomes DateTime.MinValue, and the other fields, nulls included, are copied unchanged.
        /// </summary>
        public KIZTrackInfo(MelleVia.KIZ.IO.KIZTrackInfo kizTrackInfo)
        {
            EventDate = kizTrackInfo.EventDate ?? DateTime.MinValue;
            EventText = kizTrackInfo.EventText;
            EventType = kizTrackInfo.EventType;
            DocId = kizTrackInfo.docid;
            DocType = kizTrackInfo.doctype;
            DocCaption = kizTrackInfo.DocCaption;
            FullDocCaption = kizTrackInfo.FullDocCaption;
            DocState = kizTrackInfo.DocState;
            ClientID = kizTrackInfo.ClientID;
            ClientCaption = kizTrackInfo.ClientCaption;
        }

        public DateTime EventDate { get; set; }
        public string EventText { get; set; }
        public int EventType { get; set; }
        public string DocId { get; set; }
        public string DocType { get; set; }
        public string DocCaption { get; set; }
        public string FullDocCaption { get; set; }
        public string DocState { get; set; }
        public string ClientID { get; set; }
        public string ClientCaption { get; set; }

    }

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("070EE6FD-C065-400F-938B-69416B7ADB55")]
    [ProgId("CydaLix.KIZTrackInfoCollection")]
    public class KIZTrackInfoCollection : BusinessObjectCollection
    {
        /// <summary>
        /// Set only by the internal constructor. Adding or removing items later does not change it,
        /// and the public constructor leaves it null.
        /// </summary>
        private KIZTrackInfo _lastTrackInfo;

        public KIZTrackInfoCollection()
        {
        }

        public KIZTrackInfo LastTrackInfo => _lastTrackInfo;

        /// <summary>
        /// First copies every record into the list in order, then picks the latest event
        /// separately.
        /// </summary>
        internal KIZTrackInfoCollection(IList<MelleVia.KIZ.IO.KIZTrackInfo> list)
        {
            if (list == null) throw new ArgumentNullException(nameof(list));
            foreach (var kiz in list)
                Add(new KIZTrackInfo(kiz));

            _lastTrackInfo = null;
            try
            {
                // Max over the nullable dates skips nulls and finds the greatest EventDate. The
                // first element in list order with that date is then taken, so ties go to the
                // earliest position: for dates d1 < d2 in the order d1, d2, d2, the element at
                // index 1 is chosen. If every date is null, the maximum is null and the first
                // element matches. An empty list matches nothing.
                var lastInfo = list.Where(s => s.EventDate == list.Max(x => x.EventDate)).FirstOrDefault();
                if (lastInfo!= null)
                    _lastTrackInfo = new KIZTrackInfo(lastInfo);
            }
            catch { }
        }

        public int Add(KIZTrackInfo kiz) { return List.Add(kiz); }
        public int IndexOf(KIZTrackInfo kiz) { return List.IndexOf(kiz); }
        public bool Contains(KIZTrackInfo kiz) { return List.Contains(kiz); }
        public void Remove(KIZTrackInfo kiz) { List.Remove(kiz); }
        public KIZTrackInfo this[int index] { get { return List[index] as KIZTrackInfo; } }
        public KIZTrackInfo GetItemByIndex(int index) { return this[index]; }
    }

    #endregion

    #region Инфа о кизе из ГИСМ

    /// <summary>
    /// Product details from one source record, with no track info and no derived properties.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("4627AB79-F2BC-4311-8CF3-A7AFA8387E2D")]
    [ProgId("CydaLix.ProductionInfoFromGISM")]
    public class ProductionInfoFromGISM
    {
        public ProductionInfoFromGISM()
        {
        }

        /// <summary>
        /// Nullable source dates become default(DateTime), which equals DateTime.MinValue, matching
        /// the no-event date used by the item types.
        /// </summary>
        internal ProductionInfoFromGISM(MelleVia.KIZ.IO.ProductionInfoFromGISM info)
        {
            DocRegNumber = info.DocRegNumber;
            DocRegDate = info.DocRegDate ?? default(DateTime);
            Name = info.Name;
            TNVED = info.TNVED;
            GTIN = info.GTIN;
            GTINCompanyPrefix = info.GTINCompanyPrefix;
            Brand = info.Brand;
            Description = info.Description;
            CountryName = info.country_name;
            EX_MANUFACTURER_NAME = info.EX_MANUFACTURER_NAME;
            EX_PRODUCT_SIZE = info.EX_PRODUCT_SIZE;
            EX_FUR = info.EX_FUR;
            EX_PAINTED = info.EX_PAINTED;
            EX_PRODUCT_MODEL = info.EX_PRODUCT_MODEL;
            EX_PRODUCT_COLOR = info.EX_PRODUCT_COLOR;
            EX_QUALITY_DOCUMENT_NUMBER = info.EX_QUALITY_DOCUMENT_NUMBER;
            EX_QUALITY_DOCUMENT_DATE = info.EX_QUALITY_DOCUMENT_DATE ?? default(DateTime);
        }

        // Продукт
        public string DocRegNumber { get; set; }
        public DateTime DocRegDate { get; set; }
        public string Name { get; set; }
        public string TNVED { get; set; }
        public string GTIN { get; set; }
        public string GTINCompanyPrefix { get; set; }
        public string Brand { get; set; }
        public string Description { get; set; }
        public string CountryName { get; set; }
        public string EX_MANUFACTURER_NAME { get; set; }
        public string EX_PRODUCT_SIZE { get; set; }
        public string EX_FUR { get; set; }
        public bool EX_PAINTED { get; set; }
        public string EX_PRODUCT_MODEL { get; set; }
        public string EX_PRODUCT_COLOR { get; set; }
        public string EX_QUALITY_DOCUMENT_NUMBER { get; set; }
        public DateTime EX_QUALITY_DOCUMENT_DATE { get; set; }
    }
    #endregion



    #region Нанесенные КиЗ из ГИСМ
    /// <summary>
    /// Same event and EPC behaviour as KIZFromGISM, but its URI comes from Sgtin and its GTIN is
    /// stored rather than derived.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("51EA2F70-8151-4527-8AC3-74E3385F8A3D")]
    [ProgId("CydaLix.StockedMarkedKIZFromGISM")]
    public class StockedMarkedKIZFromGISM : BusinessObject, IKiz
    {
        private KIZTrackInfoCollection _trackInfo;
        public StockedMarkedKIZFromGISM()
        {
        }

        /// <summary>
        /// Every field is copied as given, including Gtin and MarkedDate; none is converted or
        /// defaulted here.
        /// </summary>
        internal StockedMarkedKIZFromGISM(MelleVia.KIZ.IO.StockedMarkedKizFromGism kizFromGism)
        {
            Chk = kizFromGism.Chk;
            Kiz = kizFromGism.Kiz;
            Kizmenu = kizFromGism.Kizmenu;
            Tid = kizFromGism.Tid;
            Sgtin = kizFromGism.Sgtin;
            CategoryDescription = kizFromGism.CategoryDescription;
            Tnved = kizFromGism.Tnved;
            Gtin = kizFromGism.Gtin;
            MarkedDate = kizFromGism.MarkedDate;
            ProductDescription = kizFromGism.ProductDescription;
            ProductName = kizFromGism.ProductName;
            Initial_TypeDescription = kizFromGism.Initial_typeDescription;
        }

        public bool Chk { get; set; }
        public string Kiz { get; set; }
        public string Kizmenu { get; set; }
        public string Tid { get; set; }
        public string Sgtin { get; set; }
        public string CategoryDescription { get; set; }
        public string Tnved { get; set; }
        public string Gtin { get; set; }
        public DateTime MarkedDate { get; set; }
        public string ProductDescription { get; set; }
        public string ProductName { get; set; }

        /// <summary>
        /// То что написано в ГИСМ, но не обязательно надо использовать
        /// </summary>
        public string Initial_TypeDescription { get; set; }

        /// <summary>
        /// Derived from Sgtin alone on each read; there is no TidSgtin on this type.
        /// </summary>
        public string SgtinUri => KIZHelper.GetURI(Sgtin);

        /// <summary>
        /// Uses the shared GetEPC and, as elsewhere, logs any exception and returns "".
        /// </summary>
        public string EPC {
            get
            {
                try
                {
                    return KIZFromGISM.GetEPC(SgtinUri);
                }
                catch (Exception ex)
                {
                    AddIn.Log.Write(ex);
                    return "";
                }
            }
        }

        public KIZTrackInfoCollection TrackInfo => _trackInfo;

        /// <summary>
        /// Uses the same fallbacks as KIZFromGISM: null, MinValue, -1 or "" when there is no latest
        /// entry.
        /// </summary>
        public KIZTrackInfo LastTrackInfo
            =>
                _trackInfo == null
                    ? null
                    : _trackInfo.LastTrackInfo;

        public DateTime EventDate
            =>
                (_trackInfo == null || _trackInfo.LastTrackInfo == null)
                    ? DateTime.MinValue
                    : _trackInfo.LastTrackInfo.EventDate;

        public string EventText
            =>
                (_trackInfo == null || _trackInfo.LastTrackInfo == null)
                    ? ""
                    : _trackInfo.LastTrackInfo.EventText;

        public int EventType
            =>
                (_trackInfo == null || _trackInfo.LastTrackInfo == null)
                    ? -1
                    : _trackInfo.LastTrackInfo.EventType;

        public string DocId
            =>
                (_trackInfo == null || _trackInfo.LastTrackInfo == null)
                    ? ""
                    : _trackInfo.LastTrackInfo.DocId;

        public string DocType
            =>
                (_trackInfo == null || _trackInfo.LastTrackInfo == null)
                    ? ""
                    : _trackInfo.LastTrackInfo.DocType;

        public string DocCaption
            =>
                (_trackInfo == null || _trackInfo.LastTrackInfo == null)
                    ? ""
                    : _trackInfo.LastTrackInfo.DocCaption;

        public string FullDocCaption =>
            (_trackInfo == null || _trackInfo.LastTrackInfo == null)
                ? ""
                : _trackInfo.LastTrackInfo.FullDocCaption;

        public string DocState
            =>
                (_trackInfo == null || _trackInfo.LastTrackInfo == null)
                    ? ""
                    : _trackInfo.LastTrackInfo.DocState;

        public string ClientID
            =>
                (_trackInfo == null || _trackInfo.LastTrackInfo == null)
                    ? ""
                    : _trackInfo.LastTrackInfo.ClientID;

        public string ClientCaption
            =>
                (_trackInfo == null || _trackInfo.LastTrackInfo == null)
                    ? ""
                    : _trackInfo.LastTrackInfo.ClientCaption;


        /// <summary>
        /// A null list clears the history, and a non-null list replaces it with a freshly built
        /// collection.
        /// </summary>
        void IKiz.SetTrackInfo(IList<MelleVia.KIZ.IO.KIZTrackInfo> list)
        {
            _trackInfo = null;
            if (list != null)
                _trackInfo = new KIZTrackInfoCollection(list);
        }
    }


    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("0726E81D-57FD-4149-A683-5E1D94E36D9D")]
    [ProgId("CydaLix.StockedMarkedKIZFromGISMCollection")]
    public class StockedMarkedKIZFromGISMCollection : BusinessObjectCollection
    {
        public StockedMarkedKIZFromGISMCollection()
        { }

        /// <summary>
        /// A null list throws. Records are converted in source order, so positions match.
        /// </summary>
        internal StockedMarkedKIZFromGISMCollection(IList<StockedMarkedKizFromGism> list)
        {
            if (list == null) throw new ArgumentNullException(nameof(list));
            foreach (var kiz in list)
                Add(new StockedMarkedKIZFromGISM(kiz));
        }

        public int Add(StockedMarkedKIZFromGISM kiz)
        {
            return List.Add(kiz);
        }

        public int IndexOf(StockedMarkedKIZFromGISM kiz)
        {
            return List.IndexOf(kiz);
        }

        public bool Contains(StockedMarkedKIZFromGISM kiz)
        {
            return List.Contains(kiz);
        }

        public void Remove(StockedMarkedKIZFromGISM kiz)
        {
            List.Remove(kiz);
        }

        /// <summary>
        /// Because of the as cast, an element of another type reads as null.
        /// </summary>
        public StockedMarkedKIZFromGISM this[int index] { get { return List[index] as StockedMarkedKIZFromGISM; } }
        public StockedMarkedKIZFromGISM GetItemByIndex(int index) { return this[index]; }
    }

    #endregion

    #region Ненанесенные КиЗ из ГИСМ


    /// <summary>
    /// Unlike the other two item types, this one keeps both TidSgtin and Sgtin and derives its URI
    /// and GTIN from either.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("980B0C68-B199-41BB-89E6-DBD592175A94")]
    [ProgId("CydaLix.StockedUnmarkedKIZFromGISM")]
    public class StockedUnmarkedKIZFromGISM : BusinessObject, IKiz
    {
        private KIZTrackInfoCollection _trackInfo;

        public StockedUnmarkedKIZFromGISM()
        {
        }

        /// <summary>
        /// The boolean and claim fields are copied unchanged. Both identifier strings are kept so
        /// the derived properties below can fall back from one to the other.
        /// </summary>
        internal StockedUnmarkedKIZFromGISM(MelleVia.KIZ.IO.StockedUnmarckedKIZFromGISM kizFromGISM)
        {
            Kiz = kizFromGISM.kiz;
            KizMenu = kizFromGISM.kizmenu;
            CategoryDescription = kizFromGISM.CategoryDescription;
            Tid = kizFromGISM.tid;
            Sgtin = kizFromGISM.sgtin;
            ProductName = kizFromGISM.ProductName;
            PeronalizeOnEmitent = kizFromGISM.PeronalizeOnEmitent;
            IsPersonalize = kizFromGISM.IsPersonalize;
            NotCanMarked = kizFromGISM.NotCanMarked;

            ClaimInfo = kizFromGISM.ClaimInfo;
            ClaimId = kizFromGISM.ClaimId;

            TidSgtin = kizFromGISM.tidsgtin;
            Initial_TypeDescription = kizFromGISM.initial_typeDescription;
        }

        public string Kiz { get; set; }
        public string KizMenu { get; set; }
        public string CategoryDescription { get; set; }
        public string Tid { get; set; }
        public string Sgtin { get; set; }
        public string ProductName { get; set; }
        public bool PeronalizeOnEmitent { get; set; }
        public bool IsPersonalize { get; set; }
        public bool NotCanMarked { get; set; }
        public bool NotCanUnpersonalize { get;  set; }
        public string ClaimInfo { get; set; }
        public int ClaimId { get; set; }
        public string TidSgtin { get; set; }

        /// <summary>
        /// То что написано в ГИСМ, но не обязательно надо использовать
        /// </summary>
        public string Initial_TypeDescription { get; set; }

        /// <summary>
        /// Tries TidSgtin first and uses Sgtin only when the first KIZHelper.GetURI call returns
        /// null. Because ?? reacts only to null, a non-null empty result from the first call is
        /// kept.
        /// </summary>
        public string SgtinUri => KIZHelper.GetURI(TidSgtin)?? KIZHelper.GetURI(Sgtin);

        /// <summary>
        /// Uses the same null-only fallback from TidSgtin to Sgtin as SgtinUri.
        /// </summary>
        public string GTIN => KIZHelper.GetGTIN(TidSgtin) ?? KIZHelper.GetGTIN(Sgtin);

        /// <summary>
        /// Decodes whichever URI the fallback above produced. Failures are logged and returned as
        /// "".
        /// </summary>
        public string EPC
        {
            get
            {
                try
                {
                    return KIZFromGISM.GetEPC(SgtinUri);
                }
                catch (Exception ex)
                {
                    AddIn.Log.Write(ex);
                    return "";
                }
            }
        }

        public KIZTrackInfoCollection TrackInfo => _trackInfo;

        /// <summary>
        /// Null when no history has been set or the collection found no latest entry.
        /// </summary>
        public KIZTrackInfo LastTrackInfo
            =>
                _trackInfo == null
                    ? null
                    : _trackInfo.LastTrackInfo;

        public DateTime EventDate
            =>
                (_trackInfo == null || _trackInfo.LastTrackInfo == null)
                    ? DateTime.MinValue
                    : _trackInfo.LastTrackInfo.EventDate;

        public string EventText
            =>
                (_trackInfo == null || _trackInfo.LastTrackInfo == null)
                    ? ""
                    : _trackInfo.LastTrackInfo.EventText;

        public int EventType
            =>
                (_trackInfo == null || _trackInfo.LastTrackInfo == null)
                    ? -1
                    : _trackInfo.LastTrackInfo.EventType;

        public string DocId
            =>
                (_trackInfo == null || _trackInfo.LastTrackInfo == null)
                    ? ""
                    : _trackInfo.LastTrackInfo.DocId;

        public string DocType
            =>
                (_trackInfo == null || _trackInfo.LastTrackInfo == null)
                    ? ""
                    : _trackInfo.LastTrackInfo.DocType;

        public string DocCaption
            =>
                (_trackInfo == null || _trackInfo.LastTrackInfo == null)
                    ? ""
                    : _trackInfo.LastTrackInfo.DocCaption;

        public string FullDocCaption =>
            (_trackInfo == null || _trackInfo.LastTrackInfo == null)
                ? ""
                : _trackInfo.LastTrackInfo.FullDocCaption;

        public string DocState
            =>
                (_trackInfo == null || _trackInfo.LastTrackInfo == null)
                    ? ""
                    : _trackInfo.LastTrackInfo.DocState;

        public string ClientID
            =>
                (_trackInfo == null || _trackInfo.LastTrackInfo == null)
                    ? ""
                    : _trackInfo.LastTrackInfo.ClientID;

        public string ClientCaption
            =>
                (_trackInfo == null || _trackInfo.LastTrackInfo == null)
                    ? ""
                    : _trackInfo.LastTrackInfo.ClientCaption;

        /// <summary>
        /// As in the other item types, the history is cleared first and rebuilt only from a
        /// non-null list.
        /// </summary>
        void IKiz.SetTrackInfo(IList<MelleVia.KIZ.IO.KIZTrackInfo> list)
        {
            _trackInfo = null;
            if (list != null)
                _trackInfo = new KIZTrackInfoCollection(list);
        }
    }

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("F7CC8AA9-0308-49C4-9C3D-9AF5BE03EB2D")]
    [ProgId("CydaLix.StockedUnmarkedKIZFromGISMCollection")]
    public class StockedUnmarkedKIZFromGISMCollection : BusinessObjectCollection
    {
        public StockedUnmarkedKIZFromGISMCollection()
        { }

        /// <summary>
        /// A null list throws ArgumentNullException. Each record becomes one item, in source order.
        /// </summary>
        internal StockedUnmarkedKIZFromGISMCollection(IList<StockedUnmarckedKIZFromGISM> list)
        {
            if (list == null) throw new ArgumentNullException(nameof(list));
            foreach (var kiz in list)
                Add(new StockedUnmarkedKIZFromGISM(kiz));
        }

        public int Add(StockedUnmarkedKIZFromGISM kiz) { return List.Add(kiz); }
        public int IndexOf(StockedUnmarkedKIZFromGISM kiz) { return List.IndexOf(kiz); }
        public bool Contains(StockedUnmarkedKIZFromGISM kiz) { return List.Contains(kiz); }
        public void Remove(StockedUnmarkedKIZFromGISM kiz) { List.Remove(kiz); }
        /// <summary>
        /// Because of the as cast, an element that is not a StockedUnmarkedKIZFromGISM reads as
        /// null.
        /// </summary>
        public StockedUnmarkedKIZFromGISM this[int index] { get { return List[index] as StockedUnmarkedKIZFromGISM; } }
        public StockedUnmarkedKIZFromGISM GetItemByIndex(int index) { return this[index]; }
    }

    #endregion
}
