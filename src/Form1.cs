/*
 * Shows one word or key name in a large black font over a randomly chosen background, in a
 * maximized, always-on-top window. The text starts as "HELLO", or as the uppercased "word" app
 * setting when that is non-empty. Key handlers replace the text and raise flagBackChanged; Paint
 * picks a new brush only while that flag is set, then clears it. Mouse buttons and the wheel move
 * the text origin, wrapping it at the window edges, and every handler ends by invalidating the
 * form to repaint.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Torrivik
{	
	public class Form1 : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components;
		
		private string mytext = "HELLO";
		/// <summary>
		/// Last character shown by MyKeyPress; a new one differs from it to earn a new background.
		/// </summary>
		private string mytext_old = "HELLO";
		private Keys keydownCode = Keys.None;
		private Brush myBackBrush = null;
		/// <summary>
		/// Starts true so the first Paint picks a brush; myBackBrush is null until then.
		/// </summary>
		private bool flagBackChanged = true;
		/// <summary>
		/// Top-left point where the text is drawn, moved only by mouse handlers.
		/// </summary>
		private int x_zero = 0;
		private int y_zero = 0;
		public Form1()
		{
			InitializeComponent();
			
			string MyAppSetting = System.Configuration.ConfigurationSettings.AppSettings["word"];
			if(null != MyAppSetting && MyAppSetting != "")
			{
				this.mytext = this.mytext_old = MyAppSetting.ToUpper();
			}
		}
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
				
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.Name = "Form1";
			this.Text = "HELLO";
			this.TopMost = true;
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseWheel);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.Form1_Paint);
			this.KeyPress+= new System.Windows.Forms.KeyPressEventHandler(this.MyKeyPress);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MyKeyDown);	
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseDown);
			this.ResumeLayout(false);					
		}
		
		[STAThread]
		static void Main() 
		{			
			System.Windows.Forms.Application.Run(new Form1());
		}

		void MyKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{    
			// A new colour only for another key than the last, so repeating one key keeps the
			// background; a key's name is not compared with the character that MyKeyPress shows.
			if(e.KeyData != this.keydownCode) 
			{
				this.flagBackChanged = true;
			}
			this.keydownCode = e.KeyData;
			
			this.mytext = this.keydownCode.ToString();

			this.Invalidate();
		}
		void MyKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{			
			// WinForms raises KeyPress after KeyDown for character keys, so the character replaces
			// the key name; pressing 1 first shows "D1", then "1".
			this.mytext = e.KeyChar.ToString().ToUpper();
			
			if(this.mytext != this.mytext_old) 
			{
				this.flagBackChanged = true;
			}
			this.mytext_old = this.mytext;
			
			this.Invalidate();
		}
		
		void Form1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if(this.flagBackChanged)
			{
				Brush myBrush = System.Drawing.Brushes.Yellow;
				
				System.Random r = new Random();
				// Values 0 to 7 come out; 7 reaches the default case, so eight colours are
				// possible and the Yellow initial value is always overwritten.
				int colorRand = r.Next(0,8);
				switch(colorRand)
				{
					case 0:
						myBrush = System.Drawing.Brushes.Red;
						break;
					case 1:
						myBrush = System.Drawing.Brushes.SeaShell;
						break;
					case 2:
						myBrush = System.Drawing.Brushes.Green;
						break;
					case 3:
						myBrush = System.Drawing.Brushes.Yellow;
						break;
					case 4:
						myBrush = System.Drawing.Brushes.White;
						break;
					case 5:
						myBrush = System.Drawing.Brushes.BlueViolet;
						break;
					case 6:
						myBrush = System.Drawing.Brushes.Aqua;
						break;
					default:
						myBrush = System.Drawing.Brushes.LightBlue;
						break;
				}
				
				this.myBackBrush = myBrush;	
				this.flagBackChanged = false;
			}
			e.Graphics.FillRectangle(
				this.myBackBrush,
				0,
				0,
				this.Size.Width, 
				this.Size.Height
				);
			
			// A new font is made on each paint and disposed at the end.
			System.Drawing.Font myFont = new System.Drawing.Font("Arial",200);
			
			e.Graphics.DrawString(
							this.mytext,
							myFont,
							System.Drawing.Brushes.Black,
							x_zero,y_zero
							);			
			myFont.Dispose();
		}
		private void Form1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left)
			{
				this.x_zero -= 30;
			}
			else if(e.Button == MouseButtons.Right)
			{
				this.x_zero += 30;
			}
			else if(e.Button == MouseButtons.Middle)
			{
				// The text is placed 120 pixels up and left of the window centre.
				this.x_zero = this.Size.Width/2 - 120;
				this.y_zero = this.Size.Height/2 - 120;
			}
			
			// Wrapping example: width 1024, x_zero 10, left click gives -20, which jumps to 1024.
			if(this.x_zero > this.Size.Width) { this.x_zero = 0;}
			else if(this.x_zero < 0) { this.x_zero = this.Size.Width;}
			Invalidate();
		}
		private void Form1_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Delta != 0)
			{	
				// A wheel notch of Delta 120 moves the text 60 pixels down; negative Delta moves
				// it up.
				this.y_zero += e.Delta/2;
				if(this.y_zero > this.Size.Height) { this.y_zero = 0;}
				else if(this.y_zero < 0) { this.y_zero = this.Size.Height;}
			}
			Invalidate();
		}
	}
}
