/*
 * These tests drive Form1 through a subclass that calls its protected On* event methods directly,
 * so the form's own handlers run without a message loop or real input. Private fields are then
 * read by reflection to check what those handlers set. Painting goes onto an off-screen bitmap
 * whose pixels are sampled. Each test creates and disposes its own form, so position, text and
 * brush start fresh every time.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Torrivik.Tests
{
	/// <summary>
	/// Raises Form1's events through its own wiring and reads what it shows.
	/// </summary>
	public class TestForm : Form1
	{
		public object Field(string name)
		{
			// The lookup is made on typeof(Form1), not GetType(), because private fields declared
			// on a base class aren't found through the derived type. A misspelled name makes
			// GetField return null, and the test then fails with a NullReferenceException.
			return typeof(Form1).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(this);
		}
		public void Key(Keys key, char typed)
		{
			this.OnKeyDown(new KeyEventArgs(key));
			// KeyDown is always raised, but KeyPress only when a character is given, as with F1 or
			// Shift, which type nothing.
			if(typed != '\0')
			{
				this.OnKeyPress(new KeyPressEventArgs(typed));
			}
		}
		public void Press(MouseButtons button)
		{
			// This is a single click at the origin, so only the button matters to the handler.
			this.OnMouseDown(new MouseEventArgs(button, 1, 0, 0, 0));
		}
		public void Wheel(int delta)
		{
			this.OnMouseWheel(new MouseEventArgs(MouseButtons.None, 0, 0, 0, delta));
		}
		public Bitmap PaintBitmap()
		{
			// The bitmap covers the whole form size, and the clip rectangle is the whole bitmap.
			Bitmap bitmap = new Bitmap(this.Size.Width, this.Size.Height);
			using(Graphics g = Graphics.FromImage(bitmap))
			{
				this.OnPaint(new PaintEventArgs(g, new Rectangle(0, 0, bitmap.Width, bitmap.Height)));
			}
			return bitmap;
		}
	}

	public class Form1Tests
	{
		[Fact]
		public void StartsTopmostMaximizedTitledHelloPaintingBlackTextOnOneOfEightColours()
		{
			using(TestForm form = new TestForm())
			{
				Assert.Equal("HELLO", form.Text);
				Assert.True(form.TopMost);
				Assert.Equal(FormWindowState.Maximized, form.WindowState);
				Bitmap bitmap = form.PaintBitmap();
				Color[] colours = { Color.Red, Color.SeaShell, Color.Green, Color.Yellow, Color.White, Color.BlueViolet, Color.Aqua, Color.LightBlue };
				// The bottom-right pixel stands for the background colour.
				Assert.Contains(bitmap.GetPixel(bitmap.Width - 1, bitmap.Height - 1).ToArgb(), Array.ConvertAll(colours, c => c.ToArgb()));
				bool black = false;
				// Black text is looked for only in the 200 by 250 top-left area.
				for(int x = 0; x < 200; x++)
				{
					for(int y = 0; y < 250; y++)
					{
						black |= bitmap.GetPixel(x, y).ToArgb() == Color.Black.ToArgb();
					}
				}
				Assert.True(black);
			}
		}

		[Fact]
		public void TheWordSettingReplacesHelloUpperCased()
		{
			using(TestForm form = new TestForm())
			{
				Assert.Equal("TORRIVIK", form.Field("mytext"));
			}
		}

		[Fact]
		public void KeysShowTheirCharacterOrTheirName()
		{
			using(TestForm form = new TestForm())
			{
				form.Key(Keys.Q, 'q');
				Assert.Equal("Q", form.Field("mytext"));
				form.Key(Keys.F1, '\0');
				Assert.Equal("F1", form.Field("mytext"));
				form.Key(Keys.ShiftKey | Keys.Shift, '\0');
				Assert.Equal("ShiftKey, Shift", form.Field("mytext"));
			}
		}

		[Fact]
		public void TheBackgroundIsKeptOnARepeatedLetterAndPickedAgainOnANewText()
		{
			using(TestForm form = new TestForm())
			{
				form.Key(Keys.Q, 'q');
				form.PaintBitmap();
				object brush = form.Field("myBackBrush");
				form.Key(Keys.Q, 'q');
				Assert.False((bool)form.Field("flagBackChanged"));
				form.PaintBitmap();
				Assert.Same(brush, form.Field("myBackBrush"));
				form.Key(Keys.W, 'w');
				Assert.True((bool)form.Field("flagBackChanged"));
			}
		}

		[Fact]
		public void MouseButtonsMoveTheTextSidewaysAndTheMiddleOneCentresIt()
		{
			using(TestForm form = new TestForm())
			{
				form.Press(MouseButtons.Middle);
				// The trace for a width of 1000 is: Middle gives 380, Right gives 410, and two
				// Lefts give 350, which is 500-150, so each press moves 30.
				Assert.Equal(form.Size.Width / 2 - 120, form.Field("x_zero"));
				Assert.Equal(form.Size.Height / 2 - 120, form.Field("y_zero"));
				form.Press(MouseButtons.Right);
				Assert.Equal(form.Size.Width / 2 - 90, form.Field("x_zero"));
				form.Press(MouseButtons.Left);
				form.Press(MouseButtons.Left);
				Assert.Equal(form.Size.Width / 2 - 150, form.Field("x_zero"));
			}
		}

		[Fact]
		public void TheTextWrapsAtTheLeftAndRightEdges()
		{
			using(TestForm form = new TestForm())
			{
				// A Left press from the start position wraps to the full width, and a Right press
				// from there wraps back to 0.
				form.Press(MouseButtons.Left);
				Assert.Equal(form.Size.Width, form.Field("x_zero"));
				form.Press(MouseButtons.Right);
				Assert.Equal(0, form.Field("x_zero"));
			}
		}

		[Fact]
		public void TheWheelMovesTheTextHalfItsDeltaAndWrapsAtTopAndBottom()
		{
			using(TestForm form = new TestForm())
			{
				// The trace is: 120 gives 60, then -240 gives -60, which wraps to Height, then
				// +120 passes Height and wraps to 0.
				form.Wheel(120);
				Assert.Equal(60, form.Field("y_zero"));
				form.Wheel(-240);
				Assert.Equal(form.Size.Height, form.Field("y_zero"));
				form.Wheel(120);
				Assert.Equal(0, form.Field("y_zero"));
			}
		}
	}
}
