/*
 * Saves the clipboard's contents in fields, clears the clipboard, and puts them back later.
 * GetClipboard must run before SetClipboard, and both act only when text is present. GetClipboard
 * reads the text and any audio, image and file drop list. SetClipboard merges the stored formats
 * into one data object and places it on the clipboard.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Specialized;


namespace QuadeTro
{
    /// <summary>
    /// class to save values to clipboard
    /// </summary>
    class TempClipboard
    {
        private string text;
        private object data;
        private Stream audio;
        private Image image;
        private IDataObject dataObject;
        private StringCollection fileDropList;

        private string Text
        {
            get { return text; }
            set { text = value; }
        }

        private object Data
        {
            get { return data; }
            set { data = value; }
        }

        private Stream Audio
        {
            get { return audio; }
            set { audio = value; }
        }

        private Image Image
        {
            get { return image; }
            set { image = value; }
        }

        private IDataObject DataObject
        {
            get { return dataObject; }
            set { dataObject = value; }
        }

        private StringCollection FileDropList
        {
            get { return fileDropList; }
            set { fileDropList = value; }
        }

        /// <summary>
        /// sets values, deletes the global clipboard afterwards
        /// </summary>
        public void GetClipboard()
        {
            // With no text on the clipboard nothing is saved or cleared, and values from an
            // earlier capture stay as they were.
            if (Clipboard.ContainsText())
            {
                Text = Clipboard.GetText();
                Audio = Clipboard.ContainsAudio() ? Clipboard.GetAudioStream() : null;
                Image = Clipboard.ContainsImage() ? Clipboard.GetImage() : null;
                FileDropList = Clipboard.ContainsFileDropList() ? Clipboard.GetFileDropList() : null;
                // Cleared only after every format has been read.
                Clipboard.Clear();
            }

        }

        /// <summary>
        /// puts the values into clipboard, empties all variables afterwards
        /// </summary>
        public void SetClipboard()
        {
            if (!String.IsNullOrEmpty(Text))
            {
                // All formats go into one data object, as a Set call replaces the whole clipboard.
                System.Windows.Forms.DataObject Restored = new System.Windows.Forms.DataObject();
                Restored.SetText(Text);
                // Emptying the text makes a second SetClipboard do nothing until GetClipboard
                // captures again; each stored format below is likewise released once copied.
                Text = "";
                if (Audio != null)
                {
                    Restored.SetAudio(Audio);
                    Audio = null;
                }
                if (Image != null)
                {
                    Restored.SetImage(Image);
                    Image = null;
                }
                if (DataObject != null)
                {
                    // Copies each format of the stored data object into the merged object.
                    foreach (string Format in DataObject.GetFormats()) Restored.SetData(Format, DataObject.GetData(Format));
                    DataObject = null;
                }
                if (FileDropList != null)
                {
                    Restored.SetFileDropList(FileDropList);
                    FileDropList = null;
                }
                // The true argument keeps the data on the clipboard after the application exits.
                Clipboard.SetDataObject(Restored, true);
            }
        }
    }
}
