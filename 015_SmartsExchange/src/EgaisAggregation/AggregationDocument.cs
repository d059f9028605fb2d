/*
 * Holds the state of one aggregation document: declared and scanned item lines, declared and
 * current boxes, a box lookup and string-valued mode settings. Box describes one box: its barcode,
 * content count, statuses and its place in a nesting tree.
 */
using Alnotor.Egais;
using SmartsExchange;
using System;
using System.Collections.Generic;

namespace EgaisAggregation
{

    /// <summary>
    /// A box can name its parent both by object reference and by box number; these are separate
    /// properties and nothing here keeps them in step.
    /// </summary>
    public class Box
    {
        public string Barcode { get; set; }
        public int ContentCount { get; set; }
        public bool IsGen { get; set; }
        public string BoxNum { get; set; }
        public Box Parent { get; set; }
        public string ParentBoxNum { get; set; }
        public StatusProduct  Status { get; set; }
        public StatusContentBox  StatusContent { get; set; }
        public string DocumentId { get; set; }
    }

	public class AggregationDocument
	{
		public string Id { get; set; }
		public DateTime DateDoc { get; set; }
        /// <summary>
        /// Позиции документа 
        /// </summary>
        public List<LineDoc> DeclaredItems { get; set; }
        /// <summary>
        /// Отсканированные позиции 
        /// </summary>
        public List<LineDoc> CurrentItems { get; set; }
        /// <summary>
        /// Объявленные короба 
        /// </summary>
        public List<Box> DeclaredBoxes { get; set; }
        /// <summary>
        /// Текущие данные 
        /// </summary>
        public List<Box> CurrentBoxes { get; set; }
        /// <summary>
        /// Box lookup keyed by a string, held apart from the two box lists.
        /// </summary>
        public Dictionary<string, Box> BoxesFact { get; set; }
        
        /// <summary>
        /// Only code in this assembly can set this.
        /// </summary>
        public DocumentTypes DocumentType { get; internal set; }

        /// <summary>
        /// These mode settings are public string fields, not properties.
        /// </summary>
        public string BottlesInBox; 
        public string BoxedInPallet; 
        public string PalletesMode; 
        public string AlcoDM; 
        public string RangeCheckingMode; 
        public string WorkingMode; 
    }
}
