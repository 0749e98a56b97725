/*
 * Guard helpers that check method arguments and report a failed check by throwing
 * ArgumentException through Fail, which every check method calls. The methods are static and keep
 * no state, and a passing check just returns.
 */
using System;

namespace LCARS_Terminal
{
    /// <summary>
    /// Class to help with establishing method preconditions and so forth.
    /// </summary>
    public class ArgumentChecker
    {
        /// <summary>
        /// A null message is replaced with a generic one, so callers can pass along whatever
        /// message they have, including none.
        /// </summary>
        public static void Fail(string message)
        {
            if (message == null)
            {
                message = "Failed check";
            }
            throw new ArgumentException(message);
        }

        public static void CheckNotNull(object arg, string argName)
        {
            if (arg == null)
            {
                if (argName == null)
                {
                    Fail("Argument is null");
                }
                else
                {
                    Fail("Argument " + argName + " was null");
                }
            }
        }

        public static void CheckNull(object arg, string argName)
        {
            if (arg != null)
            {
                if (argName == null)
                {
                    Fail("Argument is non-null");
                }
                else
                {
                    Fail("Argument " + argName + " was not null");
                }
            }
        }

        public static void CheckTrue(bool condition, string message)
        {
            if (!condition)
            {
                Fail(message == null ? "Condition is false" : message);
            }
        }

        /// <summary>
        /// A bound of zero or below turns off that side of the check, so the default -1 values
        /// check nothing. For example, with minLength 3 the string "ab" fails, and so does a null
        /// string. A null string with no positive minimum passes.
        /// </summary>
        public static void CheckLength(string toCheck, string argName, int minLength = -1, int maxLength = -1)
        {
            if (toCheck != null)
            {
                if (minLength > 0 && toCheck.Length < minLength)
                {
                    Fail("Argument " + argName + " must have at least " + minLength);
                }

                if (maxLength > 0 && toCheck.Length > maxLength)
                {
                    Fail("Argument " + argName + " must have at most " + maxLength);
                }
            }
            else
            {
                if (minLength > 0)
                {
                    Fail("Argument " + argName + " is null. It must have at least" + minLength);
                }
            }
        }

        public static void CheckRange(double value, double lowerBound, double upperBound, string argName)
        {
            // The range is half-open: lowerBound is allowed but upperBound is not, so
            // CheckRange(1.0, 0, 1.0, name) fails. A NaN value fails both comparisons, so it fails
            // the check too.
            if (!(lowerBound <= value && value < upperBound))
            {
                if (argName == null)
                {
                    Fail("Argument value must be between " + lowerBound + " and " + upperBound + ".");
                }
                else
                {
                    Fail("Argument " + argName + " must be between " + lowerBound + " and " + upperBound + ".");
                }
            }
        }
    }
}
