/*
 * Holds a header string and a message string, and calls the inherited FireOnPropertyChanged with
 * the property's name each time either one is set, including the sets made during construction.
 */
using PPViewModelBase;

namespace PPDialogs.ViewModels
{
    public class PPMessageViewModel : PPViewModel, IPPMessageViewModel
    {
        private string _header;
        public string Header
        {
            get
            {
                return this._header;
            }
            set
            {
                this._header = value;
                // The name is passed as a string literal, so renaming the property means updating
                // this string to match.
                this.FireOnPropertyChanged("Header");
            }
        }

        private string _message;
        public string Message
        {
            get
            {
                return this._message;
            }
            set
            {
                this._message = value;
                this.FireOnPropertyChanged("Message");
            }
        }

        /// <summary>
        /// With no arguments, the literal texts "Header" and "Message" are used. The one-argument
        /// form passes an empty message instead.
        /// </summary>
        public PPMessageViewModel() : this("Header", "Message")
        {
        }

        public PPMessageViewModel(string header) : this(header, "")
        {
        }

        public PPMessageViewModel(string header, string message)
        {
            // Assigning through the properties rather than the fields means construction also
            // fires change notifications.
            this.Header = header;
            this.Message = message;
        }
    }
}
