/*
 * Checks that a string id after the comma is looked up in a file of id=text lines, so -21 picks 21
 * rather than 2, while the path is returned either way.
 */
using System.IO;
using LCARS_Terminal;
using Xunit;

namespace LCARSTerminal.Tests
{
	public class ResourceExtractorTests
	{
		[Fact]
		public void ResolvesTheStringIdAfterTheComma()
		{
			var file = Path.GetTempFileName();
			File.WriteAllText(file, "2=Two\n21=Twenty-one\n");
			try
			{
				ResourceExtractor.GetResourceString(file + ",-21", out var text, out var dllPath);
				Assert.Equal("Twenty-one", text);
				Assert.Equal(file, dllPath);

				ResourceExtractor.GetResourceString(file, out text, out dllPath);
				Assert.Null(text);
				Assert.Equal(file, dllPath);
			}
			finally
			{
				File.Delete(file);
			}
		}
	}
}
