/*
 * Converts between Maidenhead grid locators and latitude/longitude. The grid readers take the
 * field letter, square digit and subsquare letter at fixed positions after passing the text
 * through StringFunctions.Ensure6DigitGridHasProperCase; their arithmetic expects an uppercase
 * field letter and a lowercase subsquare letter. Longitudes are positive to the west, both in the
 * results and in DetermineGridsquareFromLongAndLat's input. Failures come back as -999 or "",
 * except in ConvertGridToLongitude, which has no catch.
 */
using System;
using System.Windows.Forms;

namespace ZalleDor
{
    class GridFunctions
    {
        /// <summary>
        /// Returns the subsquare's south edge. For "FN31pr": 'N' minus 'J' (74) is 4, giving 40;
        /// square '1' adds 1; 'r' minus 'a' (97) is 17, adding 17/24, for about 41.708. A two- or
        /// three-character grid returns 0, because the field term is added only once the square
        /// digit exists.
        /// </summary>
        public static double ConvertGridToLatitude(string grid)
        {
            try
            {
                if (grid.Length > 1)
                {
                    grid = StringFunctions.Ensure6DigitGridHasProperCase(grid);
                    char firstColumn = Convert.ToChar(grid.Substring(1, 1));
                    double latzone1 = 0;
                    double latzone2 = 0;
                    double latZone3 = 0;
                    if (grid.Length > 3)
                    {
                        latzone1 = (Convert.ToInt32(firstColumn) - 74) * 10;
                        latzone2 = Convert.ToDouble((Convert.ToInt32(grid.Substring(3, 1))));
                    }
                    if (grid.Length > 5)
                    {
                        latZone3 = ((Convert.ToInt32(Convert.ToChar(grid.Substring(5, 1))) - 97) / 24.0);
                    }
                    return (latzone1 + latzone2 + latZone3);
                }
                return -999;
            }
            catch
            {
                return -999;
            }
        }
        /// <summary>
        /// For "FN31pr": 'F' minus 'J' is −4, times −20 gives 80; square '3' subtracts 6 (2° per
        /// square); 'p' is 15 and subtracts 1.25, giving 72.75 west. A non-digit square character
        /// throws to the caller.
        /// </summary>
        public static double ConvertGridToLongitude(string grid)
        {
            if (grid.Length > 0)
            {
                grid = StringFunctions.Ensure6DigitGridHasProperCase(grid);
                char firstColumn = Convert.ToChar(grid.Substring(0, 1));
                double longZone2 = 0;
                double longZone3 = 0;
                double longZone1 = ((Convert.ToInt32(firstColumn) - 74) * 20) * -1;
                if (grid.Length > 2)
                {
                    longZone2 = Convert.ToDouble((Convert.ToInt32(grid.Substring(2, 1))));
                    longZone2 = longZone2 * 20.0 / 10.0;
                }
                if (grid.Length > 4)
                {
                    longZone3 = ((Convert.ToInt32(Convert.ToChar(grid.Substring(4, 1))) - 97) * 2.0 / 24.0);

                }
                return longZone1 - longZone2 - longZone3;
            }
            return -999;
        }
        /// <summary>
        /// Returns the subsquare centre, counting the field from 'A' (65); 0.0208333 is half of
        /// 1/24. For "FN31pr": 130 + 1 + 17/24 + 1/48 − 90 ≈ 41.729.
        /// </summary>
        public static double ConvertSixDigitGridToLatCenter(string grid)
        {


            double latitude = -999;
            try
            {
                grid = StringFunctions.Ensure6DigitGridHasProperCase(grid);
                if (grid.Length != 6)
                    return latitude;
                double fieldLatitude = (Convert.ToChar(grid.Substring(1, 1)) - 65) * 10;
                double squareLatitude = Convert.ToDouble(Convert.ToInt32(grid.Substring(3, 1)));
                double subsquareLatitude = ((Convert.ToChar(grid.Substring(5, 1)) - 97) / 24.0) + 0.020833333333333332 - 90.0;
                latitude = (fieldLatitude + squareLatitude) + subsquareLatitude;
                return latitude;
            }
            catch
            {
                return latitude;
            }

        }

        /// <summary>
        /// For "FN31pr": 100 + 6 + 15/12 + 1/24 − 180 ≈ −72.708, negated to 72.708 west. The −999
        /// failure value is returned before the negation, so it is not flipped.
        /// </summary>
        public static double ConvertSixDigitGridToLongCenter(string grid)
        {

            double longitude = -999;
            try
            {
                grid = StringFunctions.Ensure6DigitGridHasProperCase(grid);
                if (grid.Length != 6)
                    return longitude;
                double fieldLongitude = (Convert.ToChar(grid.Substring(0, 1)) - 65) * 20;
                double squareLongitude = Convert.ToDouble(Convert.ToInt32(grid.Substring(2, 1))) * 2;
                double subsquareLongitude = ((Convert.ToChar(grid.Substring(4, 1)) - 97) / 12.0) + 0.041666666666666664 - 180.0;
                longitude = (fieldLongitude + squareLongitude) + subsquareLongitude;
                return longitude * -1;
            }
            catch
            {
                return longitude;
            }
        }

        /// <summary>
        /// Produces four characters only. For 72.75, 41.7: floor(−3.6375) = −4 gives 'F';
        /// floor(4.17) = 4 gives 'N'; (80 − 72.75)/2 = 3.625 truncates to 3; the tenths of 4.17
        /// give 1, for "FN31".
        /// </summary>
        public static string DetermineGridsquareFromLongAndLat(double qLong, double qLat)
        {
            try
            {
                // Values exactly on a whole degree are nudged by 0.001, longitude down and latitude up. Without this, a point
                // on a boundary could fall into the neighbouring square.
                if ((qLong % 1.0) == 0.0)
                {
                    qLong -= 0.001;
                }
                if ((qLat % 1.0) == 0.0)
                {
                    qLat += 0.001;
                }
                int latField = 0;
                int longSquare = 0;
                int latSquare = 0;
                int longField = 0;
                double work = Math.Floor((double)((qLong / 20.0) * -1.0));
                longField = ((int)work) + 'J';
                work = Math.Floor((double)(qLat / 10.0));
                latField = ((int)work) + 'J';
                work = ((Math.Ceiling(qLong / 20.0) * 20.0) - qLong) / 2.0;
                longSquare = (int)Math.Abs(work);
                double latTens = qLat / 10.0;
                double latTensFloor = Math.Floor((double)(qLat / 10.0));
                // For −33.5: −3.35 − (−4) = 0.65 gives 6, so negative latitudes count up from the
                // field's south edge.
                latSquare = (int)((latTens - latTensFloor) * 10.0);
                return (Char.ConvertFromUtf32(Convert.ToInt32(longField)) + Char.ConvertFromUtf32(Convert.ToInt32(latField)) + longSquare.ToString() + latSquare.ToString());
            }
            catch
            {
                return "";
            }
        }

    }
}
