/*
 * Display model for one tip: it copies the text and resource from a TipData, leaves both null when
 * none is given, and keeps the caller's single-tip flag.
 */
using Belnenor.Models;
using MvvmCross.ViewModels;

namespace Belnenor.Core
{
    public class ComplexTipDataViewModel : MvxViewModel
    {
        public string TipText { get; set; }
        public Resource TipResource { get; set; }
        public bool IsSingleTip { get; set; }

        public ComplexTipDataViewModel(TipData tipData, bool isSingleTip)
        {
            if (tipData != null)
            {
                TipText = tipData.TipText;
                TipResource = tipData.TipResource;                
            }

            IsSingleTip = isSingleTip;
        }
    }
}
