/*
 * Named integer constants for other code to use in place of bare numbers. As public const fields
 * their values are compiled into each caller, so an assembly that uses them must be rebuilt to
 * pick up a changed value.
 */
namespace DataManagerPro.DataAccess.Utility
{
    /// <summary>
    /// Numbers named for the binary file layout code, each valued as its name says.
    /// </summary>
    public static class CONSTANTS
    {
        /// <summary>
        /// Values rise from here. Each name spells out its value, so changing a value means
        /// renaming the constant and every use, or the name will misstate it.
        /// </summary>
        public const int NegativeOne = -1;
        public const int Zero = 0;
        public const int One = 1;
        public const int Two = 2;
        public const int Three = 3;
        public const int Four = 4;
        public const int Five = 5;
        public const int Six = 6;
        public const int Eight = 8;
        public const int Nine = 9;
        public const int Ten = 10;
        public const int Eleven = 11;
        public const int Twelve = 12;
        public const int Thirteen = 13;
        public const int Fourteen = 14;
        public const int Fifteen = 15;
        public const int Sixteen = 16;
        public const int Seventeen = 17;
        public const int Eighteen = 18;
        public const int Nineteen = 19;
        public const int Twenty = 20;
        public const int Twenty_Three = 23;
        public const int Twenty_Five = 25;
        public const int TwentySix = 26;
        public const int Fifty = 50;
        public const int OneHundred = 100;
        public const int TwoFiftyTwo = 252;
        public const int TwoSeventyEight = 278;
        public const int TwoEighty = 280;
        public const int fourSixfour = 464;
        public const int FiveOneTwo = 512;
        public const int SixOneTwo = 612;
        public const int SixteenHundred = 1600;
        public const int OneEightHundred = 1800;
        public const int OneNineEighty = 1980;
    }
}
