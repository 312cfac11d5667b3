/*
 * Serves as a base view model for interaction dialogs. It combines Prism's Notification with
 * property change notification and per-property validation errors. Errors are kept in a dictionary
 * keyed by property name, which lambda expressions select. RaisePropertyError adds to it and
 * ClearPropertyError removes from it, and each one raises ErrorsChanged so bound views query
 * GetErrors again. The busy and logging services are only stored here, for derived classes to use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.ViewModel;
using Insurer.Analytics.Infrastructure.Logging;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;


namespace Insurer.Analytics.Infrastructure
{
    public abstract class InteractionViewModelBase : Notification, INotifyPropertyChanged, INotifyDataErrorInfo
    {
        protected IBusyService BusyService { get; set; }

        protected ILoggingService LoggingService { get; set; }

        private readonly Dictionary<string, List<InteractionValidationError>> _errors = new Dictionary<string, List<InteractionValidationError>>();

        public InteractionViewModelBase(IBusyService busyService, ILoggingService loggingService)
        {
            this.BusyService = busyService;
            LoggingService = loggingService;
        }

        public bool HasErrors
        {
            // This is true while any property has an entry. ClearPropertyError removes the whole
            // key, so a cleared property stops counting.
            get { return _errors.Count > 0; }
        }

        public IEnumerable GetErrors(string propertyName)
        {
            // A property with no entry gives null rather than an empty list. A null propertyName
            // makes the dictionary lookup throw.
            if (_errors.ContainsKey(propertyName))
                return _errors[propertyName];
            else
                return null;
        }

        public virtual event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected void RaisePropertyError<T>(Expression<Func<T>> lambda, string errorMessage)
        {
            string property = PropertySupport.ExtractPropertyName(lambda);
            // A property's error list is created the first time that property gets an error.
            if (!_errors.ContainsKey(property))
                _errors.Add(property, new List<InteractionValidationError>());

            var error = new InteractionValidationError(errorMessage);
            // The Contains check uses InteractionValidationError's own equality, so whether a
            // repeated message is skipped depends on that type.
            if (!_errors[property].Contains(error))
                _errors[property].Add(error);

            RaiseErrorsChanged(property);
        }

        private void RaiseErrorsChanged(string propertyName)
        {
            if (ErrorsChanged != null)
                ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
        }

        protected void ClearPropertyError<T>(Expression<Func<T>> lambda)
        {
            string property = PropertySupport.ExtractPropertyName(lambda);
            // Removing a key that is not there does nothing, but ErrorsChanged is still raised
            // below.
            _errors.Remove(property);
            RaiseErrorsChanged(property);
        }

        protected void RaisePropertyChanged<T>(Expression<Func<T>> lambda)
        {
            string propertyName = PropertySupport.ExtractPropertyName(lambda);
            OnPropertyChanged(propertyName);
        }
    }

    
}
