/*
 * Holds a control template paired with the storyboard that animates it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Dazzle.AppMonitor.WpfUi
{
    public class SubscribeAnimationResources
    {
        public ControlTemplate Template { get; set; }

        public Storyboard Storyboard { get; set; }
    }
}
