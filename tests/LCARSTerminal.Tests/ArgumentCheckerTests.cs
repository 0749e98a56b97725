/*
 * Tests ArgumentChecker's static checks. Each test first makes calls that must not throw, then
 * pins the ArgumentException a failing check raises, often down to its exact message. Messages
 * name the argument when a name is given, and fall back to a fixed generic text when the name is
 * null.
 */
using System;
using LCARS_Terminal;
using Xunit;

namespace LCARSTerminal.Tests
{
	public class ArgumentCheckerTests
	{
		[Fact]
		public void NullChecksNameTheArgument()
		{
			ArgumentChecker.CheckNotNull(new object(), "a");
			ArgumentChecker.CheckNull(null, "a");
			// The named form reads "Argument a was null", and the next line shows a null name
			// giving "Argument is null" instead.
			Assert.Equal("Argument a was null", Assert.Throws<ArgumentException>(() => ArgumentChecker.CheckNotNull(null, "a")).Message);
			Assert.Equal("Argument is null", Assert.Throws<ArgumentException>(() => ArgumentChecker.CheckNotNull(null, null)).Message);
			Assert.Equal("Argument a was not null", Assert.Throws<ArgumentException>(() => ArgumentChecker.CheckNull(1, "a")).Message);
			Assert.Equal("Argument is non-null", Assert.Throws<ArgumentException>(() => ArgumentChecker.CheckNull(1, null)).Message);
		}

		[Fact]
		public void CheckTrueAndFailFallBackToDefaultTexts()
		{
			ArgumentChecker.CheckTrue(true, null);
			Assert.Equal("Condition is false", Assert.Throws<ArgumentException>(() => ArgumentChecker.CheckTrue(false, null)).Message);
			Assert.Equal("why", Assert.Throws<ArgumentException>(() => ArgumentChecker.CheckTrue(false, "why")).Message);
			Assert.Equal("Failed check", Assert.Throws<ArgumentException>(() => ArgumentChecker.Fail(null)).Message);
		}

		[Fact]
		public void CheckLengthHonoursBothBounds()
		{
			ArgumentChecker.CheckLength("abc", "s", 3, 3);
			ArgumentChecker.CheckLength("", "s");
			// A length of 2 is below the lower bound 3, so this call throws.
			Assert.Throws<ArgumentException>(() => ArgumentChecker.CheckLength("ab", "s", 3));
			// Here length 4 is over the upper bound 3, so this call throws.
			Assert.Throws<ArgumentException>(() => ArgumentChecker.CheckLength("abcd", "s", -1, 3));
		}

		[Fact]
		public void CheckLengthOnNullFailsOnlyWithAMinimum()
		{
			ArgumentChecker.CheckLength(null, "s");
			ArgumentChecker.CheckLength(null, "s", 0, 5);
			// A null string passes with no bounds and with minimum 0, and fails only once the
			// minimum is 1.
			Assert.Throws<ArgumentException>(() => ArgumentChecker.CheckLength(null, "s", 1));
		}

		[Fact]
		public void CheckRangeIsHalfOpenAndRejectsNaN()
		{
			ArgumentChecker.CheckRange(0, 0, 5, "v");
			ArgumentChecker.CheckRange(4.999, 0, 5, "v");
			// The range is half-open: 0 and 4.999 pass, but 5 equals the upper bound and is
			// rejected.
			Assert.Equal("Argument v must be between 0 and 5.", Assert.Throws<ArgumentException>(() => ArgumentChecker.CheckRange(5, 0, 5, "v")).Message);
			Assert.Throws<ArgumentException>(() => ArgumentChecker.CheckRange(-0.1, 0, 5, null));
			// NaN must be rejected as out of range.
			Assert.Throws<ArgumentException>(() => ArgumentChecker.CheckRange(double.NaN, 0, 5, "v"));
		}
	}
}
