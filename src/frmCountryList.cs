/*
 * Lists every unique country name in a text window, marking each one that a logged contact has as
 * fldCountryWorked.
 */
using System.Linq;

namespace ZalleDor
{
    //The countries, those worked marked
    public class frmCountryList : frmViewText
    {
        public frmCountryList() : base(string.Join("\r\n", CountryList.countryNameUnique.Select(c =>
            (QSOList.QSOlist.Exists(q => q.fldCountryWorked == c) ? " * " : "   ") + c)), "Country List (* worked)", false) { }
    }
}
