/*
 * Holds one user project's data, including identifiers, comment counters, a type, flags and an
 * observable list of resources, and derives display image URLs from that list. The constructor
 * starts both counters at zero and IsNew at false. The computed image properties read Resources
 * again on every get.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace Belnenor.Models
{
    public class UserProject : INotifyPropertyChanged
    {
        public int CommentsNumber { get; set; }
        
        public String Id { get; set; }
        
        public String UserId { get; set; }

        public String Name { get; set; }
        
        public DateTime CreationDateTime { get; set; }
        
        public String PhotoUrl { get; set; }
       
        public UserBasicData Peer { get; set; }

        public bool IsNew { get; set; }
        
        public int NewCommentsNumber { get; set; }
        
        public EProjectType UserProjectType { get; set; }
        
        public List<String> ProjectData { get; set; }

        public bool IsReviewed { get; set; }
        
        public ObservableCollection<UserProjectResource> Resources { get; set; }
        
        
        #region Notification only for ViewModel
        
        public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raises PropertyChanged for the given name; the null-conditional call does nothing when
		/// no handler is attached.
		/// </summary>
		private void NotifyPropertyChanged(string info)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
        }
        
        #endregion

        public UserProject()
        {
            CommentsNumber = 0;
            NewCommentsNumber = 0;
            IsNew = false;
        }
        #region Computed properties

        /// <summary>
        /// Treats the last resource as the main one and returns its ThumbUrl, or an empty string
        /// when Resources is null or empty.
        /// </summary>
        public String MainThumbImage
        {
            get
            {
                if (Resources != null && Resources.Count > 0)
                {
                    return Resources[Resources.Count - 1].ThumbUrl;
                }
                return String.Empty;
            }
        }
        
        public String MainImage
        {
            get
            {
                if (Resources != null && Resources.Count > 0)
                {
                    // Only an Image resource supplies its full Url; any other type falls back to
                    // its ThumbUrl.
                    if (Resources[Resources.Count - 1].Type == EResourceType.Image)
                    {
                        return Resources[Resources.Count - 1].Url;
                    }

                    return Resources[Resources.Count - 1].ThumbUrl;
                }
                return String.Empty;
            }
        }


        #endregion
    }
}
