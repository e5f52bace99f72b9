/*
 * Holds a before image, the path it came from and the effect view model applied to it, raising a
 * change notification each time one of these three properties is set. Clone makes a shallow copy
 * carrying over only Image and Effect.
 */
using System;
using System.Xml.Serialization;
using System.Windows;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;
using System.Windows.Controls;

namespace Photomizer
{
    internal class BeforeImageObject : Photomizer3.Common.NotifyPropertyChangedBase, ICloneable
    {
        #region PROPERTIES

        public Photomizer3.ViewModels.EffectViewModel Effect
        {
            get
            {
                return _effect;
            }
            set
            {
                _effect = value;
                // Raised on every assignment, even when the value is unchanged; the string must
                // match the property name for bindings to refresh.
                OnPropertyChanged( "Effect" );
            }
        }
        Photomizer3.ViewModels.EffectViewModel _effect;

        public System.Windows.Media.Imaging.BitmapImage Image
        {
            get
            {
                return _image;
            }
            set
            {
                _image = value;
                OnPropertyChanged( "Image" );
            }
        }
        System.Windows.Media.Imaging.BitmapImage _image;

        public string ImageFilePath
        {
            get
            {
                return _imageFilePath;
            }
            set
            {
                _imageFilePath = value;
                OnPropertyChanged( "ImageFilePath" );
            }
        }
        string _imageFilePath;

        #endregion

        #region LIFECYCLE

        public object Clone()
        {
	        BeforeImageObject beforeObject = new BeforeImageObject();
	        // The copy gets the same Image and Effect values, not duplicates of them.
	        beforeObject.Image = this.Image;
	        beforeObject.Effect = this.Effect;
	        // ImageFilePath is not copied, so the clone's path stays null.
	        return beforeObject;
        }

        #endregion
    }
}
