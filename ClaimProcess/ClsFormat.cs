/*
 * Maps a gender word, ignoring case and surrounding spaces, to a code: male 1, female 2, otherwise
 * 0.
 */
using System;

namespace GARLADOR.ClaimProcess
{
    class ClsFormat
    {
        public string Gender(string input)
        {
            if (input.ToLower().Trim() == "male")
                return "1";
            else if (input.ToLower().Trim() == "female")
                return "2";
            else
                return "0";
        }

    }
}
