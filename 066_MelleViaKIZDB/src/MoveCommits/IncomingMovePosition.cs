/*
 * Holds one position of an incoming move: its Price and Nds amounts, its marking codes grouped in
 * a KizInfo, a DressModel and a link to a MoveCommitSignsDocument. Every setter compares the new
 * value with the stored one and returns early on a match, so PropertyChanged fires only on a real
 * change. KizInfo is marked as a complex type, so its four strings are stored as columns of the
 * position's own row rather than in a separate table.
 */
using MelleVia.KIZ.DB.Abstract;
using ComponentModel = System.ComponentModel;
using DataAnnotations = System.ComponentModel.DataAnnotations;

namespace MelleVia.KIZ.DB.MoveCommits
{
    public class IncomingMovePosition : ILogTrackerEntity, ComponentModel.INotifyPropertyChanged
    {
        private int _id;
        private IncomingMoveDocument _parent;
        private decimal _price;
        private decimal _nds;
        /// <summary>
        /// Starts as an empty KizInfo so a fresh position has a non-null Kiz, though the setter
        /// still accepts null.
        /// </summary>
        private KizInfo _kiz = new KizInfo();
        private DressModel _dressModel;
        private MoveCommitSignsDocument _moveCommitSignsDocument;

        /// <summary>
        /// MaxLength caps each code at 100 characters for the sign number, TID and SGTIN96, and at
        /// 20 for GTIN.
        /// </summary>
        [DataAnnotations.Schema.ComplexType]
        public class KizInfo
        {
            public KizInfo() { }
            /// <summary>
            /// Stores the four codes in argument order as given, null included, with no length
            /// check at this point.
            /// </summary>
            public KizInfo(string signNum, string signTID, string _SGTIN96, string _GTIN)
            {
                SignNum = signNum;
                SignTID = signTID;
                SGTIN96 = _SGTIN96;
                GTIN = _GTIN;
            }

            [DataAnnotations.MaxLength(100)] public string SignNum { get; set; }

            [DataAnnotations.MaxLength(100)] public string SignTID { get; set; }
            [DataAnnotations.MaxLength(100)] public string SGTIN96 { get; set; }
            [DataAnnotations.MaxLength(20)] public string GTIN { get; set; }
        }

        [DataAnnotations.Key]
        public int Id
        {
            get { return _id; }
            set
            {
                if (_id == value)
                    return;
                _id = value;
                OnPropertyChanged("Id");
            }
        }
        /// <summary>
        /// Required marks the parent link as mandatory, so a position is not stored without its
        /// IncomingMoveDocument.
        /// </summary>
        [DataAnnotations.Required]
        public IncomingMoveDocument Parent
        {
            get { return _parent; }
            set
            {
                if (_parent == value)
                    return;
                _parent = value;
                OnPropertyChanged("Parent");
            }
        }
        public decimal Price
        {
            get { return _price; }
            set
            {
                // Decimal.Equals compares numeric value, so assigning 1.50m over 1.5m raises no
                // event.
                if (System.Decimal.Equals(_price, value))
                    return;
                _price = value;
                OnPropertyChanged("Price");
            }
        }
        public decimal Nds
        {
            get { return _nds; }
            set
            {
                if (System.Decimal.Equals(_nds, value))
                    return;
                _nds = value;
                OnPropertyChanged("Nds");
            }
        }

        public KizInfo Kiz
        {
            get { return _kiz; }
            set
            {
                // Reference comparison: a new KizInfo holding the same four codes still raises the
                // event, while editing SignNum or another member of the current instance raises
                // nothing here.
                if (_kiz == value)
                    return;
                _kiz = value;
                OnPropertyChanged("Kiz");
            }
        }

        public DressModel DressModel
        {
            get { return _dressModel; }
            set
            {
                if (_dressModel == value)
                    return;
                _dressModel = value;
                OnPropertyChanged("DressModel");
            }
        }
        public virtual MoveCommitSignsDocument MoveCommitSignsDocument
        {
            get { return _moveCommitSignsDocument; }
            set
            {
                if (_moveCommitSignsDocument == value)
                    return;
                _moveCommitSignsDocument = value;
                OnPropertyChanged("MoveCommitSignsDocument");
            }
        }

        /// <summary>
        /// The field target puts NonSerialized on the delegate field, so subscribers are left out
        /// when the object is serialized.
        /// </summary>
        [field: System.NonSerialized]
        public event ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged.Invoke(this, new ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}
