/*
 * Keeps a single decimal separator, the one the current culture uses. A typed '.' or ',' is
 * swapped for that separator, and text that ends up with more than one separator goes back to the
 * previous value. After Text is rewritten, the SkipUpdate flag lets the next change event through
 * without correction and then clears itself.
 */
using System.Linq;
using System.Globalization;
using Xamarin.Forms;

namespace Dashboard_Mobile
{
    public class CustomEntryBox : Entry
    {
        int SkipUpdate = 0; //Variable pour savoir si on doit mettre à jour ou non le texte actuel , evite qu'il n'y ait un curseur à l'infini  
        protected override void OnTextChanged(string oldValue, string newValue)
        {
            int Convert = 0;
            string verifiednewValue = newValue;
            // Only the first character of the culture's separator string is counted when checking
            // for duplicates.
            char seperator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];
            switch (CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator)
            {
                case ",":
                    if (newValue.Contains("."))
                    {
                        verifiednewValue = newValue.Replace(".", ",");
                        Convert = 1;
                    }
                    break;
                case ".":
                    if (newValue.Contains(","))
                    {
                        verifiednewValue = newValue.Replace(",", ".");
                        Convert = 1;
                    }
                    break;
                default:
                    break;
            }

            // For example, with ',' as the separator, typing '.' after '1,2' gives '1,2,' after
            // the swap. That has two separators, so the text goes back to '1,2'.
            if (verifiednewValue.Count(f => f == seperator) > 1)
            {
                verifiednewValue = oldValue;
                Convert = 1;
            }

            if (SkipUpdate == 0)
            {
                if (Convert == 1)
                {
                    Text = verifiednewValue; //On a replacé le texte
                    // The next change event is not corrected; the else branch below only resets
                    // the flag.
                    SkipUpdate = 1;
                }
            }
            else
            {
                SkipUpdate = 0;
            }
            base.OnTextChanged(oldValue, newValue);
        }
    }
}
