using System.ComponentModel;

namespace PPViewModelBase {
    /// <summary>
    /// Base of the view models: bound views refresh on the property name handed to
    /// FireOnPropertyChanged.
    /// </summary>
    public class PPViewModel : INotifyPropertyChanged {
        #region INotifyPropertyChanged Implementation
        public event PropertyChangedEventHandler PropertyChanged;

        protected void FireOnPropertyChanged( string propertyName ) {
            PropertyChangedEventHandler handler = PropertyChanged;

            if ( handler != null ) {
                handler.Invoke( this, new PropertyChangedEventArgs( propertyName ) );
            }
        }
        #endregion
    }
}
