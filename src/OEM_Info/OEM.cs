/*
 * Holds the product branding as process-wide static fields: a company name, a program name, a
 * logo, a display name for each device family and a flag saying whether that family is supported.
 * Set picks one brand and overwrites all of these fields together. The static constructor calls
 * Set once, so the fields are filled before they are first read. Other code reads the fields
 * directly. The data logger reads ProgramName once when it is constructed, and the calibration
 * recorder reads it each time it builds a file name, so a later brand change affects those at
 * different times.
 */
using System;
using System.IO;
using System.Reflection;
using System.Drawing;

namespace OEM_Info
{
    /// <summary>
    /// All members are static, so exactly one brand is in force for the whole process. Every field
    /// is public and writable, so a caller can change a single value after Set. The next Set call
    /// overwrites that value again.
    /// </summary>
    public class OEM
    {
        //some global constants
        public static String Name;
        /// <summary>
        /// Used to build the output folder names for log and calibration files, so two brands with
        /// the same ProgramName share those folders.
        /// </summary>
        public static String ProgramName;
        /// <summary>
        /// Holds an independent Bitmap copied from an embedded resource, so it stays usable after
        /// the resource stream is closed.
        /// </summary>
        public static Image Logo;
        //Device Names
        public static String PyroBus;
        /// <summary>
        /// These are display names per device family, with one set per brand. A family that a brand
        /// does not offer gets a placeholder such as question marks or NA, and in each branch of
        /// Set that placeholder is paired with a false support flag.
        /// </summary>
        public static String PyroMini;
        public static String FibreMini;
        public static String ExTemp;
        public static String PyroMiniUSB;
        public static String PyroMiniBus;
        public static String CI5344_Digi;
        public static String PyroNFC;
        public static String PyroUSB;
        public static String CI5403;
        /// <summary>
        /// The _USBName fields are set separately from the plain device names. In several branches
        /// they put a company name in front of the device name, and in others they equal the plain
        /// name.
        /// </summary>
        public static String PyroMiniUSB_USBName;
        public static String PyroUSB_USBName;
        //Device Suppored
        public static bool PyroBus_Supported;
        /// <summary>
        /// These are support flags per device family. CI5344_Digi, PyroNFC and CI5403 are false in
        /// every branch of Set.
        /// </summary>
        public static bool PyroMini_Supported;
        public static bool FibreMini_Supported;
        public static bool ExTemp_Supported;
        public static bool PyroMiniUSB_Supported;
        public static bool PyroMiniBus_Supported;
        public static bool CI5344_Digi_Supported;
        public static bool PyroNFC_Supported;
        public static bool PyroUSB_Supported;
        public static bool CI5403_Supported;

        /// <summary>
        /// Runs before first use of any field, so the Peldenor branding is in place until Set is
        /// called again.
        /// </summary>
        static OEM()
        {
            // Every branch of Set assigns every field, including Logo. A later Set call therefore
            // replaces this default completely, and no value from the previous brand survives.
            Set(OEM_Name.OEM_Peldenor);
        }

        /// <summary>
        /// Fills every name, support flag and logo for the chosen brand; any value not matched
        /// falls through to the Pelbemex defaults in the last branch.
        /// </summary>
        public static void Set(OEM_Name name)
        {
            // The logos are loaded from this assembly. Each logo must be embedded in the same
            // assembly as this class, under the exact resource name used below, spaces included.
            Assembly myAssembly = Assembly.GetExecutingAssembly();

            // The enum value is tested in order against seven named values. Anything else,
            // including an integer cast to the enum that is out of range, reaches the final else
            // branch.
            if (name == OEM_Name.OEM_Peldenor)
            {
                OEM.Name = "Peldenor";
                OEM.ProgramName = "WelriVik";
                //Device Names
                OEM.PyroBus = "OS210-C4";
                OEM.PyroMiniBus = "OS-MINIHUB";
                OEM.PyroMini = "OS-MINI";
                OEM.PyroMiniUSB = "OS-MINIUSB";
                OEM.PyroMiniUSB_USBName = "Peldenor OS-MINIUSB";
                OEM.FibreMini = "OS-MINIFB";
                OEM.ExTemp = "OSAT";
                OEM.CI5344_Digi = "CI5344 Digi";
                OEM.PyroNFC = "PyroNFC";
                OEM.PyroUSB = "OS-USB";
                OEM.CI5403 = "CI5403";
                OEM.PyroUSB_USBName = "Peldenor OS-USB";
                //Device Supported
                OEM.PyroBus_Supported = true;
                // This branch supports seven of the ten families, which is the same set as the
                // final fallback branch.
                OEM.PyroMini_Supported = true;
                OEM.FibreMini_Supported = true;
                OEM.ExTemp_Supported = true;
                OEM.PyroMiniUSB_Supported = true;
                OEM.PyroMiniBus_Supported = true;
                OEM.CI5344_Digi_Supported = false;
                OEM.PyroNFC_Supported = false;
                OEM.PyroUSB_Supported = true;
                OEM.CI5403_Supported = false;

                //Image resources
                Stream myStream;
                // GetManifestResourceStream returns null when no resource has this name, so a
                // wrong name shows up at Image.FromStream rather than here.
                myStream = myAssembly.GetManifestResourceStream("PelbeDex.Images.Peldenor Logo White on Black.png");
                // The logo is a copy of the decoded image, which needs no stream, so the stream is
                // closed right after; each branch repeats this load-copy-close order.
                using (Image loaded = Image.FromStream(myStream))
                    OEM.Logo = new Bitmap(loaded);
                myStream.Close();
            }
            else if (name == OEM_Name.OEM_CyriVex)
            {
                OEM.Name = "Northfield Instruments";
                OEM.ProgramName = "PSC Config";
                //Device Names
                OEM.PyroBus = "PSC-PB";
                OEM.PyroMiniBus = "PSC-PMB";
                OEM.PyroMini = "PSC-SSS-PM";
                // The question-mark names mark families this brand does not offer, and each one
                // has a false flag below.
                OEM.PyroMiniUSB = "??????";
                OEM.PyroMiniUSB_USBName = "??????";
                OEM.FibreMini = "??????";
                OEM.ExTemp = "ExTemp";
                OEM.CI5344_Digi = "??????";
                OEM.PyroNFC = "??????";
                OEM.PyroUSB = "PSC-IR-USB";
                OEM.CI5403 = "??????";
                OEM.PyroUSB_USBName = "Northfield Instruments PSC-IR-USB";
                //Device Supported
                OEM.PyroBus_Supported = true;
                // Five of the ten families are supported here. Unlike the fallback branch,
                // FibreMini and PyroMiniUSB are not supported.
                OEM.PyroMini_Supported = true;
                OEM.FibreMini_Supported = false;
                OEM.ExTemp_Supported = true;
                OEM.PyroMiniUSB_Supported = false;
                OEM.PyroMiniBus_Supported = true;
                OEM.CI5344_Digi_Supported = false;
                OEM.PyroNFC_Supported = false;
                OEM.PyroUSB_Supported = true;
                OEM.CI5403_Supported = false;

                //Image resources
                Stream myStream;
                // This is the only logo loaded from a JPEG. Image.FromStream decodes JPEG as well
                // as PNG, so the load-copy-close steps stay the same.
                myStream = myAssembly.GetManifestResourceStream("PelbeDex.Images.PS logo.jpg");
                using (Image loaded = Image.FromStream(myStream))
                    OEM.Logo = new Bitmap(loaded);
                myStream.Close();
            }
            else if (name == OEM_Name.OEM_Zensalia)
            {
                OEM.Name = "Zensalia";
                OEM.ProgramName = "Zensalia Config";
                //Device Names
                OEM.PyroBus = "PyroBus-TB";
                OEM.PyroMiniBus = "PyroMiniBus-TB";
                OEM.PyroMini = "PyroMini-TB";
                OEM.PyroMiniUSB = "PyroMiniUSB-TB";
                OEM.PyroMiniUSB_USBName = "Zensalia PyroMiniUSB-TB";
                OEM.FibreMini = "FibreMini-TB";
                OEM.ExTemp = "ExTemp";
                OEM.CI5344_Digi = "CI5344 Digi";
                OEM.PyroNFC = "PyroNFC";
                OEM.PyroUSB = "PyroUSB-TB";
                OEM.CI5403 = "CI5403";
                OEM.PyroUSB_USBName = "Zensalia PyroUSB-TB";
                //Device Supported
                OEM.PyroBus_Supported = true;
                // Same support set as the first and fallback branches; only the names and the logo
                // differ.
                OEM.PyroMini_Supported = true;
                OEM.FibreMini_Supported = true;
                OEM.ExTemp_Supported = true;
                OEM.PyroMiniUSB_Supported = true;
                OEM.PyroMiniBus_Supported = true;
                OEM.CI5344_Digi_Supported = false;
                OEM.PyroNFC_Supported = false;
                OEM.PyroUSB_Supported = true;
                OEM.CI5403_Supported = false;

                //Image resources
                Stream myStream;
                myStream = myAssembly.GetManifestResourceStream("PelbeDex.Images.Zensalia Logo on black.png");
                using (Image loaded = Image.FromStream(myStream))
                    OEM.Logo = new Bitmap(loaded);
                myStream.Close();
            }
            else if (name == OEM_Name.OEM_MITEZA)
            {
                OEM.Name = "MITEZA";
                OEM.ProgramName = "MITEZA-IR Config";
                //Device Names
                OEM.PyroBus = "PyroBus";
                OEM.PyroMiniBus = "MITEZA-IR 56";
                OEM.PyroMini = "MITEZA-IR 53/54/55";
                OEM.PyroMiniUSB = "MITEZA-IR 51";
                // Here PyroMiniUSB and its USB name are the same string, with no company prefix.
                OEM.PyroMiniUSB_USBName = "MITEZA-IR 51";
                OEM.FibreMini = "FibreMini";
                OEM.ExTemp = "ExTemp";
                OEM.CI5344_Digi = "CI5344 Digi";
                OEM.PyroNFC = "PyroNFC";
                OEM.PyroUSB = "PyroUSB";
                OEM.CI5403 = "CI5403";
                // The question-mark USB name goes with PyroUSB being unsupported below.
                OEM.PyroUSB_USBName = "???";
                //Device Supported
                OEM.PyroBus_Supported = false;
                // Only three families are supported here: PyroMini, PyroMiniUSB and PyroMiniBus.
                // PyroBus keeps its generic name but is switched off.
                OEM.PyroMini_Supported = true;
                OEM.FibreMini_Supported = false;
                OEM.ExTemp_Supported = false;
                OEM.PyroMiniUSB_Supported = true;
                OEM.PyroMiniBus_Supported = true;
                OEM.CI5344_Digi_Supported = false;
                OEM.PyroNFC_Supported = false;
                OEM.PyroUSB_Supported = false;
                OEM.CI5403_Supported = false;

                //Image resources
                Stream myStream;
                myStream = myAssembly.GetManifestResourceStream("PelbeDex.Images.MITEZA Logo W&B 170x118.png");
                using (Image loaded = Image.FromStream(myStream))
                    OEM.Logo = new Bitmap(loaded);
                myStream.Close();
            }
            else if (name == OEM_Name.OEM_Dalsatec)
            {
                OEM.Name = "Dalsatec";
                OEM.ProgramName = "SilverConfig";
                //Device Names
                OEM.PyroBus = "Silver C9B";
                // Only PyroBus, PyroMini and PyroUSB get brand-specific names in this branch. They
                // are exactly the three families flagged as supported below, and every other
                // family keeps a generic name and is unsupported.
                OEM.PyroMiniBus = "PyroMiniBus";
                OEM.PyroMini = "Silver M9";
                OEM.PyroMiniUSB = "PyroMiniUSB";
                OEM.PyroMiniUSB_USBName = "PyroMiniUSB";
                OEM.FibreMini = "FibreMini";
                OEM.ExTemp = "ExTemp";
                OEM.CI5344_Digi = "CI5344 Digi";
                OEM.PyroNFC = "PyroNFC";
                OEM.PyroUSB = "Silver-U";
                OEM.CI5403 = "CI5403";
                OEM.PyroUSB_USBName = "Dalsatec Silver-U";
                //Device Supported
                OEM.PyroBus_Supported = true;
                OEM.PyroMini_Supported = true;
                OEM.FibreMini_Supported = false;
                OEM.ExTemp_Supported = false;
                OEM.PyroMiniUSB_Supported = false;
                OEM.PyroMiniBus_Supported = false;
                OEM.CI5344_Digi_Supported = false;
                OEM.PyroNFC_Supported = false;
                OEM.PyroUSB_Supported = true;
                OEM.CI5403_Supported = false;

                //Image resources
                Stream myStream;
                myStream = myAssembly.GetManifestResourceStream("PelbeDex.Images.dalsatec logo.png");
                using (Image loaded = Image.FromStream(myStream))
                    OEM.Logo = new Bitmap(loaded);
                myStream.Close();
            }
            else if (name == OEM_Name.OEM_Miller)
            {
                // This brand shares the Dalsatec program name, device names and logo, and differs
                // only in its support flags.
                OEM.Name = "Harbour";
                // The program name is the same as in the previous branch, so both brands write
                // into the same log and calibration folders.
                OEM.ProgramName = "SilverConfig";
                //Device Names
                OEM.PyroBus = "Silver C9B";
                OEM.PyroMiniBus = "PyroMiniBus";
                OEM.PyroMini = "Silver M9";
                OEM.PyroMiniUSB = "PyroMiniUSB";
                OEM.PyroMiniUSB_USBName = "PyroMiniUSB";
                OEM.FibreMini = "FibreMini";
                OEM.ExTemp = "ExTemp";
                OEM.CI5344_Digi = "CI5344 Digi";
                OEM.PyroNFC = "PyroNFC";
                OEM.PyroUSB = "Silver-U";
                OEM.CI5403 = "CI5403";
                // The USB name still carries the previous branch's company name, even though Name
                // differs here.
                OEM.PyroUSB_USBName = "Dalsatec Silver-U";
                //Device Supported
                OEM.PyroBus_Supported = false;
                // Only PyroUSB is supported in this branch. PyroBus and PyroMini are off even
                // though their names match the previous branch, where they are on.
                OEM.PyroMini_Supported = false;
                OEM.FibreMini_Supported = false;
                OEM.ExTemp_Supported = false;
                OEM.PyroMiniUSB_Supported = false;
                OEM.PyroMiniBus_Supported = false;
                OEM.CI5344_Digi_Supported = false;
                OEM.PyroNFC_Supported = false;
                OEM.PyroUSB_Supported = true;
                OEM.CI5403_Supported = false;

                //Image resources
                Stream myStream;
                // This is the same resource as in the previous branch, so both brands show the
                // same logo.
                myStream = myAssembly.GetManifestResourceStream("PelbeDex.Images.dalsatec logo.png");
                using (Image loaded = Image.FromStream(myStream))
                    OEM.Logo = new Bitmap(loaded);
                myStream.Close();
            }
            else if (name == OEM_Name.OEM_TalriNo)
            {
                OEM.Name = "Bluepeak Devices";
                OEM.ProgramName = "i-Tec Config";
                //Device Names
                OEM.PyroBus = "i-Tec MB";
                // NA marks the families this brand does not offer, and each one has a false flag
                // below.
                OEM.PyroMiniBus = "NA";
                OEM.PyroMini = "SP i-Tec Mini";
                OEM.PyroMiniUSB = "i-Tec MiniUSB";
                OEM.PyroMiniUSB_USBName = "i-Tec MiniUSB";
                OEM.FibreMini = "NA";
                OEM.ExTemp = "ExTemp";
                OEM.CI5344_Digi = "NA";
                OEM.PyroNFC = "NA";
                OEM.PyroUSB = "i-Tec USB";
                OEM.CI5403 = "NA";
                // The USB name has a prefix that the plain PyroUSB name in this branch lacks.
                OEM.PyroUSB_USBName = "SP i-Tec USB";
                //Device Supported
                OEM.PyroBus_Supported = true;
                // Four families are supported here: PyroBus, PyroMini, PyroMiniUSB and PyroUSB.
                OEM.PyroMini_Supported = true;
                OEM.FibreMini_Supported = false;
                OEM.ExTemp_Supported = false;
                OEM.PyroMiniUSB_Supported = true;
                OEM.PyroMiniBus_Supported = false;
                OEM.CI5344_Digi_Supported = false;
                OEM.PyroNFC_Supported = false;
                OEM.PyroUSB_Supported = true;
                OEM.CI5403_Supported = false;

                //Image resources
                Stream myStream;
                myStream = myAssembly.GetManifestResourceStream("PelbeDex.Images.Sensor Partners logo.png");
                using (Image loaded = Image.FromStream(myStream))
                    OEM.Logo = new Bitmap(loaded);
                myStream.Close();
            }
            else
            {
                // This branch is reached for the default brand and for any enum value not tested
                // above.
                OEM.Name = "Pelbemex";
                OEM.ProgramName = "PelbeDex";
                //Device Names
                OEM.PyroBus = "PyroBus";
                OEM.PyroMiniBus = "PyroMiniBus";
                OEM.PyroMini = "PyroMini";
                OEM.PyroMiniUSB = "PyroMiniUSB";
                OEM.PyroMiniUSB_USBName = "Pelbemex PyroMiniUSB";
                OEM.FibreMini = "FibreMini";
                OEM.ExTemp = "ExTemp";
                OEM.CI5344_Digi = "CI5344 Digi";
                OEM.PyroNFC = "PyroNFC";
                OEM.PyroUSB = "PyroUSB";
                OEM.CI5403 = "CI5403";
                OEM.PyroUSB_USBName = "Pelbemex PyroUSB";
                //Device Supported
                OEM.PyroBus_Supported = true;
                // Seven of the ten families are supported, matching the first and third branches.
                OEM.PyroMini_Supported = true;
                OEM.FibreMini_Supported = true;
                OEM.ExTemp_Supported = true;
                OEM.PyroMiniUSB_Supported = true;
                OEM.PyroMiniBus_Supported = true;
                OEM.CI5344_Digi_Supported = false;
                OEM.PyroNFC_Supported = false;
                OEM.PyroUSB_Supported = true;
                OEM.CI5403_Supported = false;

                //Image resources
                Stream myStream;
                // The resource name contains spaces and must match the embedded resource exactly.
                myStream = myAssembly.GetManifestResourceStream("PelbeDex.Images.Pelbemex Electronics Limited Logo 2013 543px White on Black.png");
                using (Image loaded = Image.FromStream(myStream))
                    OEM.Logo = new Bitmap(loaded);
                myStream.Close();
            }
        }
    }
}
