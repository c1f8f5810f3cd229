/*
 * Describes one command: its name, command string, description, whether to create a ribbon button,
 * and an icon stored as BMP bytes. Constructors that omit a name or description reuse the command
 * string. Those given a Bitmap encode it, the two that take a description but no Bitmap encode the
 * shared cmdIcon resource, and the two-argument constructor leaves ImageData null.
 */
namespace PID_SetRasterLocation.ToolMain
{
    using PID_SetRasterLocation.Properties;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;

    internal class CommandInfo
    {
        /// <summary>
        /// Holds a full BMP file, header included, because every image is saved with
        /// ImageFormat.Bmp whatever its source format.
        /// </summary>
        private byte[] _ImageData;
        private string _Name;
        private string _Description;
        private string _Command;
        private bool _CreateRibbonButton;

        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this._Name = value;
            }
        }

        public string Command
        {
            get
            {
                return this._Command;
            }
            set
            {
                this._Command = value;
            }
        }

        public string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                this._Description = value;
            }
        }

        /// <summary>
        /// Built on each read; for example, Description "Demo" and Command "CMD" give -&gt; Demo:
        /// "CMD".
        /// </summary>
        public string LoadMessage
        {
            get
            {
                return ("-> " + this._Description + ": \"" + this._Command + "\"");
            }
        }

        public bool CreateRibbonButton
        {
            get
            {
                return this._CreateRibbonButton;
            }
            set
            {
                this._CreateRibbonButton = value;
            }
        }

        public byte[] ImageData
        {
            get
            {
                return this._ImageData;
            }
            set
            {
                this._ImageData = value;
            }
        }

        /// <summary>
        /// Name and Description both take the command string, and no image is set.
        /// </summary>
        public CommandInfo(string _cmd, bool _CreateButton)
        {
            this._Command = _cmd;
            this._Description = _cmd;
            this._Name = _cmd;
            this._CreateRibbonButton = _CreateButton;
        }

        public CommandInfo(string _cmd, bool _CreateButton, Bitmap _img)
        {
            this._Command = _cmd;
            this._Description = _cmd;
            this._Name = _cmd;
            this._CreateRibbonButton = _CreateButton;
            // Saving to a memory stream and copying out its array turns the bitmap into bytes; a
            // null bitmap throws here.
            MemoryStream stream = new MemoryStream();
            _img.Save(stream, ImageFormat.Bmp);
            _ImageData = stream.ToArray();
        }

        public CommandInfo(string _cmd, string _beschreibung, bool _CreateButton)
        {
            this._Name = _cmd;
            this._Command = _cmd;
            this._Description = _beschreibung;
            this._CreateRibbonButton = _CreateButton;
            this.SetEmptyImage();
        }

        public CommandInfo(string _cmd, string _beschreibung, bool _CreateButton, Bitmap _img)
        {
            this._Name = _cmd;
            this._Command = _cmd;
            this._Description = _beschreibung;
            this._CreateRibbonButton = _CreateButton;
            MemoryStream stream = new MemoryStream();
            _img.Save(stream, ImageFormat.Bmp);
            _ImageData = stream.ToArray();
        }

        /// <summary>
        /// This constructor and the next are the only ones that set Name apart from the command
        /// string.
        /// </summary>
        public CommandInfo(string _cmd, string _beschreibung, string _name, bool _CreateButton)
        {
            this._Name = _name;
            this._Command = _cmd;
            this._Description = _beschreibung;
            this._CreateRibbonButton = _CreateButton;
            this.SetEmptyImage();
        }

        public CommandInfo(string _cmd, string _beschreibung, string _name, bool _CreateButton, Bitmap _img)
        {
            this._Name = _name;
            this._Command = _cmd;
            this._Description = _beschreibung;
            this._CreateRibbonButton = _CreateButton;
            MemoryStream stream = new MemoryStream();
            _img.Save(stream, ImageFormat.Bmp);
            _ImageData = stream.ToArray();
        }

        /// <summary>
        /// Encodes the resource icon so that instances built without a Bitmap by these constructors
        /// still get image bytes.
        /// </summary>
        private void SetEmptyImage()
        {
            Bitmap bmp = Resources.cmdIcon;
            MemoryStream stream = new MemoryStream();
            bmp.Save(stream, ImageFormat.Bmp);
            _ImageData = stream.ToArray();
        }
    }
}
