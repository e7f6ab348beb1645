/*
 * Checks jvautoup return codes for a matching five-byte temporary file, a prefixed path with
 * smaller size, a missing file and an empty key.
 */
namespace JVAUTOUPLib.Tests {
    using System.IO;
    using Xunit;

    public class JvautoupTests {
        [Fact]
        public void JvautoupChecksTheFileAgainstSizeAndServiceKey() {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "12345");
            jvautoup component = new jvautoup();
            Assert.Equal(0, component.jvautoup(1, path, 5, "key"));
            Assert.Equal(-3, component.jvautoup(1, "file://" + path, 4, "key"));
            Assert.Equal(-2, component.jvautoup(1, path + ".missing", 5, "key"));
            Assert.Equal(-1, component.jvautoup(1, path, 5, ""));
            // Skipped when any assertion fails, since Assert throws.
            File.Delete(path);
        }
    }
}
