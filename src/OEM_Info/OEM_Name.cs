/*
 * Gives each OEM_Name member a fixed integer code from 0 to 7, so values stay put if members are
 * reordered.
 */
namespace OEM_Info
{
    public enum OEM_Name {
              OEM_Pelbemex               = 0,
              OEM_Peldenor               = 1,
              OEM_Zensalia            = 2,
              OEM_MITEZA                 = 3,
              OEM_Dalsatec          = 4,
              OEM_CyriVex      = 5,
              OEM_Miller              = 6,
              OEM_TalriNo      = 7
          }
}
