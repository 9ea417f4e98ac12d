/*
 * Base for diagram controls: it spins an Image forever through a rotate transform and raises
 * PropertyChanged for bound properties.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace frontend.Controll.SystemDiagram
{
    public abstract class SystemDiagramBase : UserControl, INotifyPropertyChanged
    {
        #region this is use for rotate image
        /// <summary>
        /// use rotate trans to storyboard 
        /// </summary>
        /// <param name="storyboard">storyboard</param>
        /// <param name="img">image</param>
        /// <param name="orientation">orientation</param>
        /// <param name="speed">speed number=>default 1</param>
        public void StoryByOrient(Storyboard storyboard, Image img, int orientation, double speed = 1)
        {
            // A speed of 0 leaves the image and the storyboard untouched; any other value becomes
            // the storyboard's SpeedRatio.
            if (speed == 0)
            {
                return;
            }
            var Animation = new DoubleAnimation();
            var rt = new RotateTransform();
            // Replaces any transform the image had, so the Angle path set below resolves to this
            // RotateTransform.
            img.RenderTransform = rt;
            storyboard.RepeatBehavior = RepeatBehavior.Forever;
            storyboard.SpeedRatio = speed;
            Animation.From = 0;
            // Orientation 0 turns clockwise and any other value counter-clockwise; one turn lasts
            // 1 s divided by speed, so speed 2 gives 0.5 s.
            if (orientation == 0)
            {
                Animation.To = 360;
            }
            else
            {
                Animation.To = -360;
            }
            Animation.Duration = new Duration(TimeSpan.FromSeconds(1));
            Storyboard.SetTarget(Animation, img);
            Storyboard.SetTargetProperty(Animation, new PropertyPath("RenderTransform.Angle"));
            storyboard.Children.Add(Animation);
            // Begun as controllable with img as the containing object, so the caller can stop it
            // with storyboard.Stop(img).
            storyboard.Begin(img, true);
        }
        #endregion


        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name when none is passed.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        }

    }
}
