/*
 * Checks that IllegalStateException carries its fixed German message, both when newly made and
 * after a BinaryFormatter round trip.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using LCARS_Terminal;
using Xunit;

namespace LCARSTerminal.Tests
{
	public class IllegalStateExceptionTests
	{
		[Fact]
		public void CarriesItsFixedMessage()
		{
			Exception ex = new IllegalStateException();
			Assert.Equal("Ungültiger Systemzustand", ex.Message);
		}

		[Fact]
		public void SurvivesABinaryRoundTrip()
		{
			var formatter = new BinaryFormatter();
			using (var stream = new MemoryStream())
			{
				formatter.Serialize(stream, new IllegalStateException());
				// Serialize leaves the stream at its end, so it must be rewound before
				// Deserialize.
				stream.Position = 0;
				var copy = Assert.IsType<IllegalStateException>(formatter.Deserialize(stream));
				Assert.Equal("Ungültiger Systemzustand", copy.Message);
			}
		}
	}
}
