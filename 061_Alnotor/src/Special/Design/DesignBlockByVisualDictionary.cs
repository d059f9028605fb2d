using System;
using System.Collections;
using Special.Gui;
using Special.CommonClasses;

namespace Special.Design
{
	/// <summary>
	/// Represents dictionary, containing visual of component as key and design block contains this component and it's designers.
	/// </summary>
    public class DesignBlockByVisualDictionary : DictionaryBase
    {
        public DesignBlockByVisualDictionary()
        {
        }

        ///	<summary>
        ///	Inherited.
        ///	</summary>
        protected override void OnValidate(object key, object value)
        {
            // Keys must be Glyph and values must be DesignBlock. DictionaryBase calls this on
            // every insert and set.
            if (!(key is Glyph))
                throw new Special.CommonClasses.ArgumentTypeException(typeof(Glyph), "key");
            if (!(value is DesignBlock))
                throw new Special.CommonClasses.ArgumentTypeException(typeof(DesignBlock), "value");

            base.OnValidate(key, value);
        }

        /// <summary>
        /// Adds design block bow. It will be stored using Visual property.
        /// </summary>
        public void Add(DesignBlock desingBlock)
        {
            if (desingBlock == null)
                throw new System.ArgumentNullException("desingBlock");

            // The key is the visual designer's Visual as it is at the moment of adding. If Visual
            // later changes, the block can no longer be found or removed by it. Adding the same
            // visual twice throws.
            base.Dictionary.Add(desingBlock.VisualDesigner.Visual, desingBlock);
        }

        /// <summary>
        /// Removes design block bow from dictionary.
        /// </summary>
        public void Remove(DesignBlock desingBlock)
        {
            if (desingBlock == null)
                throw new System.ArgumentNullException("desingBlock");

            base.Dictionary.Remove(desingBlock.VisualDesigner.Visual);
        }

        /// <summary>
        /// Gets design block bow by it's Visual property (that is a key of dictionary).
        /// </summary>
        public DesignBlock this[Glyph visual]
        {
            // Returns null when no block is stored for the given visual.
            get { return Dictionary[visual] as DesignBlock; }
        }
    }
}
