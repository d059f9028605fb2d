/*
 * Fills a label template by swapping each key's tag for the value at the same index, then inserts
 * the labels count. Missing arrays leave the template unchanged, and arrays of different lengths
 * are rejected.
 */
using System;
using Alnotor.Warehouse;

namespace Alnotor.ZalvaVik.Printing
{
    public class LabelFormatter : ILabelFormatter
    {
        public LabelFormatter()
        {
        
        }

        public string Format(string template, string[] keys, object[] values, int labelsCount)
        {
            if(template == null)
            {
                throw new ArgumentNullException("template");
            }

            if(template == String.Empty)
            {
                return template;
            }
         
            if(keys == null || values == null)
            {
                return template;
            }

            if(keys.Length != values.Length)
            {
                throw new ArgumentException("keys.Length is not equal values.Length");
            }

            int i = 0;
            foreach(var key in keys)
            {
                var value = values[i];
                string stringValue;

                // A null value prints as a fixed placeholder instead of throwing.
                if(value == null)
                {
                    stringValue = "<нет>";
                }
                else
                {
                    stringValue = value.ToString();
                }

                string tag;

                // Bare keys are wrapped in angle brackets, so both "Name" and "<Name>" replace the
                // tag <Name>.
                if(!key.StartsWith("<"))
                {
                    tag = "<" + key + ">";
                }
                else
                {
                    tag = key;
                }                   

                // Values keep only their first 20 characters; a 25-character name loses its last
                // 5.
                if(stringValue.Length > 20)
                {
                    stringValue = stringValue.Substring(0, 20);
                }

                // Replacements run in order, so a value that contains a later key's tag is itself
                // replaced by that later pass.
                template = template.Replace(tag, stringValue);
                ++i;
            }//foreach

            // Runs after the key loop, so a key named LabelsCount fills this tag first with its
            // own value.
            template = template.Replace("<LabelsCount>", labelsCount.ToString());

            return template;
        }
    }
}
