/*
 * Abstract Model that stores a model file path and raises ReferenceChanged whenever a set actually
 * changes it.
 */
using System;

namespace Alnotor.Adc.ComponentModel
{
    public abstract class ModelReference : Model
    {
        private string modelFilePath = "";

        public ModelReference()
        {
        }

        public event EventHandler ReferenceChanged;

        private void OnReferenceChanged()
        {
            if (ReferenceChanged != null)
            {
                ReferenceChanged(this, EventArgs.Empty);
            }
        }


        public string ModelFilePath
        {
            get
            {
                return modelFilePath;
            }

            set
            {
                // Setting an equal value raises no event; the comparison is ordinal, so a path
                // that differs only in case still fires ReferenceChanged.
                if (modelFilePath != value)
                {
                    modelFilePath = value;
                    // Runs after the field is updated, so handlers that read ModelFilePath see the
                    // new path.
                    OnReferenceChanged();
                }
            }
        }   
    }

}
