/*
 * Draws a see-through copy of a dragged element on its adorner layer and moves it by shifting its
 * layout transform. The constructor builds the brush and size only for a Grid whose first child is
 * a Rectangle; SetPosition stores a point and asks the layer to call GetDesiredTransform again.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;

namespace SelmeLor
{
    public class DragAdorner : Adorner
    {
        private Rect renderRect;
        private VisualBrush brush;

        public Point CenterOffset;
        private Point position;

        public DragAdorner(UIElement adornedElement)
            : base(adornedElement)
        {
            // With hit testing off, the copy never catches pointer input meant for the elements
            // under it.
            IsHitTestVisible = false;
            var panel = (adornedElement as Grid);
            if (panel != null)
            {
                var rect = panel.Children[0] as Rectangle;
                if (rect != null)
                {
                    // The drawn size comes from the Rectangle, not from the whole Grid.
                    renderRect = new Rect(rect.RenderSize);
                    brush = new VisualBrush(adornedElement);
                    // A 100 by 40 rectangle gives (-50, -20), half the size negated.
                    CenterOffset = new Point(-renderRect.Width / 2.0, -renderRect.Height / 2.0);
                    brush.Opacity = 0.7;
                }
            }
        }

        /// <summary>
        /// Moves the adorner to a point relative to the adorned element.
        /// </summary>
        public void SetPosition(Point point)
        {
            position = point;
            (VisualTreeHelper.GetParent(this) as AdornerLayer)?.Update(AdornedElement);
        }

        /// <summary>
        /// Places the adorner at its position over the adorned element.
        /// </summary>
        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            var result = new GeneralTransformGroup();
            // The shift is added before the base transform, so position is read in the adorned
            // element's coordinates.
            result.Children.Add(new TranslateTransform(position.X, position.Y));
            result.Children.Add(base.GetDesiredTransform(transform));
            return result;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // If the constructor found no Grid with a leading Rectangle, the brush is null and the
            // rect empty, so nothing shows.
            drawingContext.DrawRectangle(brush, null, renderRect);
        }
    }
}
