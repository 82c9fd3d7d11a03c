/*
 * Chooses the data template for message content. Null content gets the default template, and
 * content that is not an IPPMessageViewModel throws InvalidCastException. Every other item also
 * gets the default template.
 */
using PPDialogs.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;

namespace PPDialogs {
    public class PPMessageTemplateSelector : DataTemplateSelector {
        public DataTemplate PPDialogDefaultDataTemplate { get; set; }

        public DataTemplate HardwareInitDataTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container) {
            #region Fallback
            if ( item == null ) {
                return PPDialogDefaultDataTemplate;
            }
            #endregion

            #region Safety Checks
            // This check throws rather than falling back, so wrong content fails loudly instead of
            // rendering with the default template.
            if ( !( item is IPPMessageViewModel ) ) { 
                throw new InvalidCastException("The provided content is not of type IPPMessageViewModel");
            }
            #endregion

            #region Template Selection Logic 
            return PPDialogDefaultDataTemplate;
            #endregion
        }
    }
}
