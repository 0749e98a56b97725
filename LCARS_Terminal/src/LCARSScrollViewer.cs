/*
 * Hosts the control's content inside an inner ScrollViewer whose built-in bars are hidden, so that
 * ScrollBar controls placed elsewhere can drive it. OnInitialized creates that viewer and moves
 * the original content into it. Assigning HorizontalScrollBar or VerticalScrollBar binds the bar's
 * Maximum and ViewportSize to the viewer's extent and makes the bar's ValueChanged move the
 * viewer. Scroll bars should be assigned after initialization, because the bindings and offset
 * handlers use scrollViewer, which does not exist before then.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace LCARS_Terminal
{
	public class LCARSScrollViewer : ContentControl
	{
		private ScrollBar hScrollBar;
		private ScrollBar vScrollBar;
		/// <summary>
		/// Created in OnInitialized; it becomes this control's Content and holds the content
		/// originally given to the control.
		/// </summary>
		private ScrollViewer scrollViewer;

		/// <summary>
		/// Defaults to false. OnInitialized binds the inner viewer's CanContentScroll to this
		/// property, so later changes pass through to it.
		/// </summary>
		public static readonly DependencyProperty CanContentScrollProperty = DependencyProperty.Register(
			"CanContentScroll", 
			typeof(bool), 
			typeof(LCARSScrollViewer),
			new PropertyMetadata(false)
		);
		
		/// <summary>
		/// Re-raised from the inner viewer with this control as the sender, so the arguments are
		/// still ScrollChangedEventArgs.
		/// </summary>
		public event RoutedEventHandler ScrollChanged;
		
		public bool CanContentScroll
		{
			get
			{
				return (bool)GetValue(CanContentScrollProperty);
			}
			
			set
			{
				SetValue(CanContentScrollProperty, value);
			}
		}
		
		public ScrollBar HorizontalScrollBar
		{
			get
			{
				return hScrollBar;
			}
			
			set
			{
				// Replaces any previous horizontal bar, which is detached from the viewer first.
				applyScrollBar(value, Orientation.Horizontal);
			}
		}
		
		public ScrollBar VerticalScrollBar
		{
			get
			{
				return vScrollBar;
			}
			
			set
			{
				applyScrollBar(value, Orientation.Vertical);
			}
		}
		
		protected override void OnInitialized(System.EventArgs e)
		{
			base.OnInitialized(e);
			
			scrollViewer = new ScrollViewer();
			// Hidden, rather than Disabled, removes the built-in bars while still letting the
			// viewer scroll.
			scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
			scrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;

			System.Windows.Data.Binding b = new System.Windows.Data.Binding("CanContentScroll");
			b.Source = this;
			scrollViewer.SetBinding(ScrollViewer.CanContentScrollProperty, b);
			
			scrollViewer.ScrollChanged += ScrollViewer_ScrollChanged;
			
			// The content is detached from this control before it is handed to the viewer, since
			// an element can have only one logical parent.
			object content = Content;
			Content = null;
			scrollViewer.Content = content;
			
			Content = scrollViewer;
		}

		private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs scrollChangedEventArgs)
		{
			if (ScrollChanged != null)
			{
				ScrollChanged(this, scrollChangedEventArgs);
			}
		}

		private void scrollHorizontal(object o, RoutedPropertyChangedEventArgs<double> args)
		{
			// The bar's range runs from 0 to ScrollableWidth, so its value can be used directly as
			// the horizontal offset.
			scrollViewer.ScrollToHorizontalOffset(args.NewValue);
		}
		
		private void scrollVertical(object o, RoutedPropertyChangedEventArgs<double> args)
		{
			scrollViewer.ScrollToVerticalOffset(args.NewValue);
		}
		
		private void applyScrollBar(ScrollBar scrollBar, Orientation orientation)
		{
			System.Windows.Data.Binding binding;
			if (orientation == Orientation.Horizontal)
			{
				// The old bar is unhooked and its bindings are cleared, and Maximum is reset to 0
				// so that it no longer mirrors this viewer.
				if (hScrollBar != null)
				{
					hScrollBar.ValueChanged -= scrollHorizontal;
					hScrollBar.ClearValue(System.Windows.Controls.Primitives.RangeBase.MaximumProperty);
					hScrollBar.ClearValue(System.Windows.Controls.Primitives.ScrollBar.ViewportSizeProperty);
					hScrollBar.Maximum = 0;
				}
				
				if (scrollBar != null)
				{
					scrollBar.ValueChanged += scrollHorizontal;
					binding = new System.Windows.Data.Binding("ScrollableWidth");
					binding.Source = scrollViewer;
					scrollBar.SetBinding(RangeBase.MaximumProperty, binding);
					binding = new System.Windows.Data.Binding("ViewportWidth");
					binding.Source = scrollViewer;
					scrollBar.SetBinding(ScrollBar.ViewportSizeProperty, binding);
				}
				
				// The bar is stored even when it is null, so assigning null only detaches the
				// current bar.
				hScrollBar = scrollBar;
			}
			else
			{
				if (vScrollBar != null)
				{
					vScrollBar.ValueChanged -= scrollVertical;
					vScrollBar.ClearValue(System.Windows.Controls.Primitives.RangeBase.MaximumProperty);
					vScrollBar.ClearValue(System.Windows.Controls.Primitives.ScrollBar.ViewportSizeProperty);
					vScrollBar.Maximum = 0;
				}

				if (scrollBar != null)
				{
					scrollBar.ValueChanged += scrollVertical;
					binding = new System.Windows.Data.Binding("ScrollableHeight");
					binding.Source = scrollViewer;
					scrollBar.SetBinding(RangeBase.MaximumProperty, binding);
					binding = new System.Windows.Data.Binding("ViewportHeight");
					binding.Source = scrollViewer;
					scrollBar.SetBinding(ScrollBar.ViewportSizeProperty, binding);
				}
				
				vScrollBar = scrollBar;
			}
		}
	}
}
