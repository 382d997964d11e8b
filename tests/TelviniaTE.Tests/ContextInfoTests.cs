using System.IO;
using Telvinia.Component;
using Xunit;

namespace TelviniaTE.Tests
{
    // Context information: files attached to texts, shown as pictures or opened, loaded on first use.
    public class ContextInfoTests
    {
        [Fact]
        public void ImagesAreShownAndProgramsNotStarted()
        {
            Assert.True(ContentStream.IsTypImageS("PNG"));
            Assert.False(ContentStream.IsTypImageS("pdf"));
            Assert.True(ContentStream.IsTypUnsafeS(".exe"));
            Assert.False(ContentStream.IsTypUnsafeS("pdf"));
        }

        [Fact]
        public void ContentIsLoadedOnceOnFirstUse()
        {
            int loads = 0;
            var cs = new ContentStream("png", Stream.Null, 7, "t", "d", id => { loads++; return new MemoryStream(new byte[id]); });
            Assert.Equal(0, loads);
            Assert.Equal(7, cs.Stream.Length);
            Assert.Same(cs.Stream, cs.Stream);
            Assert.Equal(1, loads);
        }
    }
}
