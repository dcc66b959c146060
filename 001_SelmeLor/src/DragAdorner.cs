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

        public DragAdorner(UIElement adornedElement)
            : base(adornedElement)
        {
            IsHitTestVisible = false;
            var panel = (adornedElement as Grid);
            if (panel != null)
            {
                var rect = panel.Children[0] as Rectangle;
                if (rect != null)
                {
                    renderRect = new Rect(rect.RenderSize);
                    brush = new VisualBrush(adornedElement);
                    CenterOffset = new Point(-renderRect.Width / 2.0, -renderRect.Height / 2.0);
                    brush.Opacity = 0.7;
                }
            }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            drawingContext.DrawRectangle(brush, null, renderRect);
        }
    }
}
