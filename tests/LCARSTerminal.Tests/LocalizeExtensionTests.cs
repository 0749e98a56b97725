/*
 * Tests LocalizeExtension's lookup of strings by resource name, key, culture and a type whose
 * assembly holds the resources. It also covers how resource names are matched and how null
 * arguments are rejected.
 */
using System;
using System.Globalization;
using System.Resources;
using LCARS_Terminal;
using Xunit;

namespace LCARSTerminal.Tests
{
	public class LocalizeExtensionTests
	{
		/// <summary>
		/// Logger is used only because its assembly holds the Terminal_Base resources.
		/// </summary>
		private static readonly Type TerminalType = typeof(Logger);

		[Fact]
		public void GetResourceValueGivesACaptionOrNullForAMissingKey()
		{
			Assert.Equal("Einstellungen", LocalizeExtension.GetResourceValue("Terminal_Base", "Settings", TerminalType, CultureInfo.InvariantCulture));
			// A missing key yields null, while an unknown resource name throws.
			Assert.Null(LocalizeExtension.GetResourceValue("Terminal_Base", "NoSuchKey", TerminalType, CultureInfo.InvariantCulture));
		}

		[Fact]
		public void AShortResourceNameBesideTheTextsLeavesThemFound()
		{
			// The short name "Texts" is resolved in the test assembly, because that is the
			// assembly of the type passed.
			Assert.Equal("Hallo", LocalizeExtension.GetResourceValue("Texts", "Greeting", typeof(LocalizeExtensionTests), CultureInfo.InvariantCulture));
		}

		[Fact]
		public void AnUnknownResourceNameThrows()
		{
			Assert.Throws<MissingManifestResourceException>(() => LocalizeExtension.GetResourceValue("NoSuchResource", "Settings", TerminalType, CultureInfo.InvariantCulture));
		}

		[Fact]
		public void GetResourceManagerAcceptsEveryFormOfTheName()
		{
			var manager = LocalizeExtension.GetResourceManager("Terminal_Base", TerminalType.Assembly);
			Assert.NotNull(manager);
			foreach (var name in new[] { "Terminal_Base.resx", "Terminal_Base.resources", "Terminal_Base.Resources" })
			{
				// The .resx, .resources and .Resources suffixes all give the very same manager
				// instance as the bare name.
				Assert.Same(manager, LocalizeExtension.GetResourceManager(name, TerminalType.Assembly));
			}
		}

		[Fact]
		public void NullArgumentsThrowArgumentException()
		{
			// A null resource name, type or assembly each raise ArgumentException.
			Assert.Throws<ArgumentException>(() => LocalizeExtension.GetResourceValue(null, "Settings", TerminalType, CultureInfo.InvariantCulture));
			Assert.Throws<ArgumentException>(() => LocalizeExtension.GetResourceValue("Terminal_Base", "Settings", null, CultureInfo.InvariantCulture));
			Assert.Throws<ArgumentException>(() => LocalizeExtension.GetResourceManager("Terminal_Base", null));
		}
	}
}
