/*
 * Checks that two Messages strings read back the expected English text.
 */
using maplorer;
using Xunit;

public class MessagesTests
{
	[Fact]
	public void MessagesComeFromTheResources()
	{
		Assert.Equal("Really quit application?", Messages.ReallyQuit);
		Assert.Equal("Overwrite .pos-file?", Messages.PosExistsOverwrite);
	}
}
