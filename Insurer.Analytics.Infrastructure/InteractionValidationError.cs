/*
 * Wraps one error message so that two errors are equal, and hash alike, exactly when their message
 * text matches, which lets duplicates be found in collections.
 */
using System;

namespace Insurer.Analytics.Infrastructure
{
    public class InteractionValidationError
    {
        private string _errorMessage;

        public InteractionValidationError(string errorMessage)
        {
            _errorMessage = errorMessage;
        }

        /// <summary>
        /// Convert to text.
        /// </summary>
        public override string ToString()
        {
            return _errorMessage;
        }

        public bool Equals(InteractionValidationError other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Equals(other._errorMessage, _errorMessage);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The check is on the exact type, not "is", so an instance of a derived type never
            // equals a base instance, even with the same message.
            if (obj.GetType() != typeof (InteractionValidationError)) return false;
            return Equals((InteractionValidationError) obj);
        }

        public override int GetHashCode()
        {
            return (_errorMessage != null ? _errorMessage.GetHashCode() : 0);
        }
    }
}
