/*
 * Adds narrow drag handles to an element placed on a Canvas so its left edge, and optionally its
 * right edge, can be dragged horizontally. Each handle is a Thumb held in VisualChildren, which
 * the VisualChildrenCount and GetVisualChild overrides expose to WPF, and ArrangeOverride places
 * the handles at the element's edges. On a drag, a handler fills in the element's size, computes
 * the new edge and raises DragDeltaLeft or DragDeltaRight. The element itself is not moved or
 * resized here, so subscribers must apply the values.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace TalviTec.DorvaVik.DEPOAuthor.Model
{
    public class ResizingAdorner : Adorner
    {
        public Thumb TopLeft;
        public Thumb TopRight;
        public bool IsBoth;
        public VisualCollection VisualChildren;
        public delegate void DeltaLeftResizingEventHandler(FrameworkElement adornedElement, double posX, double width);
        public delegate void DeltaRightResizingEventHandler(FrameworkElement adornedElement, double posX);
        public event DeltaLeftResizingEventHandler DragDeltaLeft;
        public event DeltaRightResizingEventHandler DragDeltaRight;

        public ResizingAdorner(UIElement adornedElement, bool isBoth)
            : base(adornedElement)
        {
            // Created before the thumbs, because BuildAdornerCorner adds each new thumb to it.
            VisualChildren = new VisualCollection(this);

            // Add handlers for resizing
            BuildAdornerCorner(ref TopLeft, Cursors.SizeWE);
            TopLeft.DragDelta += new DragDeltaEventHandler(HandleTopLeft);
            IsBoth = isBoth;
            // When isBoth is false, TopRight stays null and only the left edge has a handle.
            if (IsBoth)
            {
                BuildAdornerCorner(ref TopRight, Cursors.SizeWE);
                TopRight.DragDelta += new DragDeltaEventHandler(HandleTopRight);
            }
        }

        /// <summary>
        /// 切りだし終点のサム操作時のイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void HandleTopRight(object sender, DragDeltaEventArgs args)
        {
            FrameworkElement adornedElement = this.AdornedElement as FrameworkElement;
            Thumb hitThumb = sender as Thumb;

            if (adornedElement == null || hitThumb == null) return;

            // 大きさのチェック
            EnforceSize(adornedElement);
            // Width grows with the drag but not below the thumb's desired width: width 100 dragged
            // by +20 gives 120.
            double newWidth = Math.Max(adornedElement.Width + args.HorizontalChange, hitThumb.DesiredSize.Width);

            if (DragDeltaRight != null)
            {
                // The right edge is Canvas left plus the new width, e.g. left 40 and width 120
                // report 160.
                DragDeltaRight(adornedElement, Canvas.GetLeft(adornedElement) + newWidth);
            }
        }

        /// <summary>
        /// 切りだし始点のサム操作時のイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void HandleTopLeft(object sender, DragDeltaEventArgs args)
        {
            FrameworkElement adornedElement = this.AdornedElement as FrameworkElement;
            Thumb hitThumb = sender as Thumb;

            if (adornedElement == null || hitThumb == null) return;

            // 大きさのチェック
            EnforceSize(adornedElement);
            double oldWidth = adornedElement.Width;
            double newWidth = Math.Max(adornedElement.Width - args.HorizontalChange, hitThumb.DesiredSize.Width);
            // The left edge moves by the width gained so the right edge stays fixed: left 40,
            // width 100 and change -10 give width 110 and left 30.
            double newPosX = Canvas.GetLeft(adornedElement) - (newWidth - oldWidth);

            if (DragDeltaLeft != null)
            {
                DragDeltaLeft(adornedElement, newPosX, newWidth);
            }
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            double desiredWidth = AdornedElement.DesiredSize.Width;

            double adornerWidth = this.DesiredSize.Width;
            double adornerHeight = this.DesiredSize.Height;

            // The rect's middle lies 2.5 right of the element's left edge; for the right thumb it
            // lies 2.5 left of the element's desired width.
            TopLeft.Arrange(new Rect(-adornerWidth / 2 + 2.5, 0, adornerWidth, adornerHeight));

            if (IsBoth)
            {
                TopRight.Arrange(new Rect(desiredWidth - adornerWidth / 2 - 2.5, 0, adornerWidth, adornerHeight));
            }

            return finalSize;
        }

        private void BuildAdornerCorner(ref Thumb cornerThumb, Cursor customizedCursor)
        {
            // An existing thumb is kept, so a repeated call neither replaces it nor adds a second
            // visual.
            if (cornerThumb != null) return;

            cornerThumb = new Thumb() { Cursor = customizedCursor, Width = 5, Height = 50 };
            VisualChildren.Add(cornerThumb);
        }

        private void EnforceSize(FrameworkElement adornedElement)
        {
            // An element without an explicit size has a Width or Height of NaN, which would make
            // the handlers' arithmetic NaN, so the desired size is written in first.
            if (adornedElement.Width.Equals(double.NaN))
                adornedElement.Width = adornedElement.DesiredSize.Width;
            if (adornedElement.Height.Equals(double.NaN))
                adornedElement.Height = adornedElement.DesiredSize.Height;

            FrameworkElement parent = adornedElement.Parent as FrameworkElement;
            // MaxWidth and MaxHeight are capped at the parent's current actual size; a parent that
            // is not a FrameworkElement leaves them unchanged.
            if (parent != null)
            {
                adornedElement.MaxHeight = parent.ActualHeight;
                adornedElement.MaxWidth = parent.ActualWidth;
            }
        }

        protected override int VisualChildrenCount
        {
            get { return VisualChildren.Count; }
        }

        protected override Visual GetVisualChild(Int32 index)
        {
            return VisualChildren[index];
        }
    }
}
