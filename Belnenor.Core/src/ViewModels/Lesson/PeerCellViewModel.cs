/*
 * Bindable cell model for one peer in a lesson, holding id, name, image and a loading flag. It
 * implements change notification by hand: every setter stores the value and then raises
 * PropertyChanged with the property's name, even when the value is unchanged, and SetPeerData
 * fills the three peer fields through those setters so a bound cell refreshes for each.
 */
using Belnenor.Models;
using System;
using System.ComponentModel;

namespace Belnenor.Core.ViewModels.Lesson
{
    public class PeerCellViewModel : INotifyPropertyChanged
    {
        private string id;
        private string name;
        private string image;
        private bool isLoading;

        public PeerCellViewModel()
        {
            this.isLoading = false;
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event only when at least one handler is attached; the string passed must
        /// match the property name for bindings to react.
        /// </summary>
        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        public string Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
                this.NotifyPropertyChanged("Id");
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
                this.NotifyPropertyChanged("Name");
            }
        }

        public string Image
        {
            get
            {
                return this.image;
            }
            set
            {
                this.image = value;
                this.NotifyPropertyChanged("Image");
            }
        }

        public bool IsLoading
        {
            get
            {
                return this.isLoading;
            }
            set
            {
                this.isLoading = value;
                this.NotifyPropertyChanged("IsLoading");
            }
        }

        /// <summary>
        /// Raises three notifications, one per field; IsLoading is left as it was, so a caller that
        /// set it while fetching must clear it separately.
        /// </summary>
        public void SetPeerData(UserBasicData peerData)
        {
            this.Id = peerData.Id;
            this.Name = peerData.Name;
            this.Image = peerData.Image;
        }
    }
}
