/*
 * Checks that OEM.Set, for each of eight OEM_Name brands, fills the static OEM table with that
 * brand's name, program name, PyroBus flag and logo. The finally block sets the table back to
 * Peldenor, so later tests in the shared collection meet a known brand even when an assertion
 * fails.
 */
using OEM_Info;
using Xunit;

namespace PelbeDex.Tests
{
    // OEM is one static table: tests that set or read a brand share this collection.
    [Collection("OEM")]
    public class OEMTests
    {
        /// <summary>
        /// One row per brand. The strings must match exactly, and several names differ from the
        /// enum member.
        /// </summary>
        [Theory]
        [InlineData(OEM_Name.OEM_Pelbemex, "Pelbemex", "PelbeDex", true)]
        [InlineData(OEM_Name.OEM_Peldenor, "Peldenor", "WelriVik", true)]
        [InlineData(OEM_Name.OEM_Zensalia, "Zensalia", "Zensalia Config", true)]
        [InlineData(OEM_Name.OEM_MITEZA, "MITEZA", "MITEZA-IR Config", false)]
        [InlineData(OEM_Name.OEM_Dalsatec, "Dalsatec", "SilverConfig", true)]
        [InlineData(OEM_Name.OEM_CyriVex, "Northfield Instruments", "PSC Config", true)]
        [InlineData(OEM_Name.OEM_Miller, "Harbour", "SilverConfig", false)]
        [InlineData(OEM_Name.OEM_TalriNo, "Bluepeak Devices", "i-Tec Config", true)]
        public void Set_GivesTheBrandsNamesFlagsAndLogo(OEM_Name brand, string name, string program, bool pyroBus)
        {
            try
            {
                OEM.Set(brand);
                Assert.Equal(name, OEM.Name);
                Assert.Equal(program, OEM.ProgramName);
                Assert.Equal(pyroBus, OEM.PyroBus_Supported);
                Assert.NotNull(OEM.Logo);
            }
            finally
            {
                OEM.Set(OEM_Name.OEM_Peldenor);
            }
        }
    }
}
