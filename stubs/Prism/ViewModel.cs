// Stand-in for the composite application library's view-model helpers: change notification
// named by a property lambda, and the interaction-request notification base.
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;

namespace Microsoft.Practices.Prism.ViewModel
{
    public abstract class NotificationObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the property the lambda reads, e.g. () => Name.
        /// </summary>
        protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(PropertySupport.ExtractPropertyName(propertyExpression)));
        }
    }

    public static class PropertySupport
    {
        /// <summary>
        /// The name of the property a lambda such as () => Name reads; anything else throws
        /// ArgumentException.
        /// </summary>
        public static string ExtractPropertyName<T>(Expression<Func<T>> propertyExpression)
        {
            if (propertyExpression == null)
                throw new ArgumentNullException("propertyExpression");
            MemberExpression member = propertyExpression.Body as MemberExpression;
            if (member == null || !(member.Member is PropertyInfo))
                throw new ArgumentException("The expression must read a property.", "propertyExpression");
            return member.Member.Name;
        }
    }
}

namespace Microsoft.Practices.Prism.Interactivity.InteractionRequest
{
    /// <summary>
    /// Base of what a view model hands to its view through an interaction request. The client
    /// only derives from it and uses none of its members, so it has none here.
    /// </summary>
    public class Notification
    {
    }
}
