/*
 * A FileStream that scans each block it reads for XML start tags whose names were registered with
 * AddTag, and records the stream offset of each matching tag's '<'. The scan state lives in
 * fields, so a tag split across two Read calls is still recognized. Callers read the file, then
 * take matches out with PopTagPosition or inspect FindedTags.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Alnotor.DataCollection
{
    public class XmlWatchFileStream : FileStream
    {
        string path = "";
        List<string> watchingTags = new List<string>();
        List<XmlTagPosition> findedTags = new List<XmlTagPosition>();
        /// <summary>
        /// Holds the stream offset of the most recent '&lt;'. It is both the recorded position and
        /// the reference for spotting a '/' right after it.
        /// </summary>
        long tagPosition = 0;
        string currentTag = "";
        bool reading = false;
        /// <summary>
        /// Set once a space follows a non-empty name, so attribute text is not appended to
        /// currentTag.
        /// </summary>
        bool foundSpace = false;


        public XmlWatchFileStream(string path, FileMode mode)
            : base(path, mode)
        {
            this.path = path;

        }

        public XmlWatchFileStream(string path, FileMode mode, FileAccess access, FileShare share)
            : base(path, mode, access, share)
        {
            this.path = path;
        }

        internal void AddTag(string tag)
        {
            watchingTags.Add(tag);
        }

        public List<XmlTagPosition> FindedTags
        {
            get
            {
                return findedTags;
            }
        }

        /// <summary>
        /// Returns the earliest recorded match with exactly this name (case-sensitive) and removes
        /// it, so repeated calls walk through occurrences in file order. Returns null when none
        /// remain.
        /// </summary>
        public XmlTagPosition PopTagPosition(string tag)
        {
            XmlTagPosition pos = null;
            int foundIndex = -1;

            for (int i = 0; i < findedTags.Count; i++)
            {
                if (findedTags[i].Tag == tag)
                {
                    pos = findedTags[i];
                    foundIndex = i;
                    break;
                }
            }
            if (foundIndex != -1)
                findedTags.RemoveAt(foundIndex);
            return pos;
        }
        public override int Read(byte[] array, int offset, int count)
        {
            // The stream position before the read is the position of array[offset], where the
            // loop below starts scanning.
            long curPosition = Position;

            
            int bytesReaded = base.Read(array, offset, count);

            // With no registered tags nothing is scanned, and the state fields are left unchanged.
            if (watchingTags.Count == 0 || bytesReaded <= 0)
                return bytesReaded;

            long tempPosition = curPosition;
            
            for (int i=offset; i<offset + bytesReaded; i++)
            {
                if (array[i] == '/')
                {
                    // Only a '/' directly after '<' (a closing tag) cancels the tag. In '<a/>' the
                    // slash comes two bytes after '<', so it is ignored and '>' still records 'a'.
                    if (reading && tempPosition == tagPosition + 1)
                    {
                        reading = false;
                        currentTag = "";
                        tagPosition = 0;
                        foundSpace = false;
                    }
                }
                else if (array[i] == ' ')
                {
                    if (reading)
                    {
                        if (!String.IsNullOrEmpty(currentTag))
                            foundSpace = true;
                    }
                }
                else if (array[i] == '>')
                {
                    // Example: '<item id="1">' starting at offset 100 yields currentTag "item",
                    // and if "item" is watched it records Tag "item", Position 100.
                    if (reading && watchingTags.Contains(currentTag))
                    {
                        XmlTagPosition tagPos = new XmlTagPosition();

                        tagPos.Tag = currentTag;
                        tagPos.Position = tagPosition;
                        tagPos.Path = path;
                        findedTags.Add(tagPos);
                    }
                    reading = false;
                    currentTag = "";
                    tagPosition = 0;
                    foundSpace = false;
                }
                else if (array[i] == '<')
                {
                    
                    tagPosition = tempPosition;
                    reading = true;
				    foundSpace = false;
                }
                else
                {
                    // Each byte becomes one char, so names containing multi-byte characters are
                    // built byte by byte.
                    if (reading && !foundSpace)
                        currentTag += (char)array[i];
                }
                tempPosition++;
            }

            return bytesReaded;
        }

		  public override int ReadByte()
		  {
			  return base.ReadByte();
		  }
    }

    public class XmlTagPosition
    {
        public string Path = "";
        public string Tag = "";
        public long  Position = -1;
    }
}
