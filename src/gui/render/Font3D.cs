using System;
using System.Drawing;
using Tao.OpenGl;
using Tao.Platform.Windows;

namespace sk.allanix.sphere.gui.render
{
	/// <summary>
	/// Alignment types for strings relative to X coordinate.
	/// </summary>
	public enum FontHorizontalAlignment
	{
		Left,
		Center,
		Right
	}


	/// <summary>
	/// Alignment types for strings relative to Y coordinate.
	/// </summary>
	public enum FontVerticalAlignment
	{
		Top,
		Middle,
		Bottom
	}

	/// <summary>
	/// Font support class for extruded (3D) fonts. You can create your own fonts as long as you
	/// have the right fonts installed on your system.
	/// </summary>
	public class Font3D
	{

		// Variables
		private int startingChar;
		private bool initialized;
		private IntPtr font;
		private int listbase;
		private int numChars;
        private float zsize;
		private Gdi.GLYPHMETRICSFLOAT[] glyphMetrics;
        private string fontName;

		/// <summary>
		/// Creates a font using the current device context.
		/// </summary>
		/// <param name="fontName">The name given to the font.</param>
		/// <param name="familyName">The family name of the font.</param>
		/// <param name="startingChar">The first character to use to generate the font.</param>
		/// <param name="numChars">Total number of characters,starting at startingChar, to use.</param>
		/// <param name="charwidth">Width in 2D pixel units, of font.</param>
		/// <param name="charheight">Height in 2D pixel units, of font.</param>
		/// <param name="chardepth">Depth in 3D units, of font.</param>
		/// <param name="deviation">Deviation in 3D units from the outline curve of the TrueType font outline curves.</param> 
		/// <param name="solid">Draws the font with filled polygons faces if true and draws the font as 3D lines if false.</param>
		/// <param name="escape">Drawing angle of font in tenths of a degree.</param>
		/// <param name="orientation">Writing angle of font in tenths of a degree.</param>
		/// <param name="bold">Should text be bold or not.</param>
		/// <param name="italic">Should text be italic or not.</param>
		/// <param name="underline">Should text be underlined or not.</param>
		/// <param name="strikeout">Should text be striked through or not.</param>
		public Font3D(string fontName, string familyName, int startingChar, int numChars, int charwidth, int charheight, float chardepth, float deviation, bool solid, int escape, int orientation, bool bold, bool italic, bool underline, bool strikeout)
		{
            // use family name if name is empty
            if (fontName.Trim() == "")
            {
                fontName = familyName;
            }
            this.fontName = fontName;
            
            // store starting char
			this.startingChar = startingChar;
            // specify number of chars in sequence
			this.numChars = numChars;
            // store depth
            this.zsize = chardepth;

            // get DC
			IntPtr hdc = Wgl.wglGetCurrentDC();

            // Generate a display list for the font
			listbase = Gl.glGenLists(numChars);

            // Create the font
			font = Gdi.CreateFont(charheight,   // Height Of Font 
                        charwidth,	// Width Of Font 
                        escape,								// Angle Of Escapement 
                        orientation,								// Orientation Angle 
                        bold ? Gdi.FW_BOLD : 0,						// Font Weight 
                        italic,								// Italic 
                        underline,                          // Underline
                        strikeout,                              // Strikeout 
                        0,					// Character Set Identifier 
                        Gdi.OUT_TT_PRECIS,				// Output Precision 
                        0,									// Clipping Precision 
                        Gdi.ANTIALIASED_QUALITY,				// Output Quality 
                        0,			// Family and Pitch 
                        familyName);									// Font Name 

            // Tell windows what font to use
			IntPtr oldfont = Gdi.SelectObject(hdc, font);

            // Request data about each character
			glyphMetrics = new Gdi.GLYPHMETRICSFLOAT[numChars];
			Wgl.wglUseFontOutlines(
                hdc,                // device context to draw the font outlines for
                startingChar,	    // first character glyph to be converted into outline or extruded polygon object
                numChars,           // number of glyphs to be converted into an outline or extruded polygon object
                listbase,           // display list base to be used for creating server geometry
                deviation,          // maximum chordal deviation from the true outlines (only used for TrueType fonts)
                chardepth,          // extrude amount into the negative z direction (for extruded objects only)
                solid ? Wgl.WGL_FONT_POLYGONS : Wgl.WGL_FONT_LINES,              // format of the glyphs structure (polygons or lines)
                glyphMetrics);      // address to an array of GLYPHMETRICSFLOAT(GMF) elements

            // Done, select the previous font back and release font object
			Gdi.SelectObject(hdc, oldfont);
			Gdi.DeleteObject(font);

            // Mark as initialized
			this.initialized = true;
        }


		/// <summary>
		/// Releases the font display lists.
		/// </summary>
		public void Dispose()
		{
            // Check if font is prev. initialized
			if (this.initialized)
			{
                // Delete previous assigned list
				Gl.glDeleteLists(listbase, numChars);
			}
		}

		/// <summary>
		/// Renders the specified string using left/top as default alignment. 
		/// </summary>
		/// <param name="text">String to be rendered.</param>
		public void RenderString(string text)
		{
			RenderString(text, FontVerticalAlignment.Top, FontHorizontalAlignment.Left, 1.0f);
		}

		/// <summary>
		/// Renders the specified string using the default scaling.
		/// </summary>
		/// <param name="text">String to be rendered.</param>
		/// <param name="valign">Vertical alignment relative to the current coordinate system.</param>
		/// <param name="halign">Horizontal alignment relative to the current coordinate system.</param>
		public void RenderString(string text, FontVerticalAlignment valign, FontHorizontalAlignment halign)
		{
			RenderString(text, valign, halign, 1.0f);
		}

		/// <summary>
		/// Renders the specified string using left/top as default alignment. 
		/// </summary>
		/// <param name="text">String to be rendered.</param>
		/// <param name="scale">Scaling to apply to the string.</param>
		public void RenderString(string text, float scale)
		{
			RenderString(text, FontVerticalAlignment.Top, FontHorizontalAlignment.Left, scale);
		}

		/// <summary>
		/// Renders the specified string.
		/// </summary>
		/// <param name="text">String to be rendered.</param>
		/// <param name="valign">Vertical alignment relative to the current coordinate system.</param>
		/// <param name="halign">Horizontal alignment relative to the current coordinate system.</param>
		/// <param name="scale">Scaling to apply to the string.</param>
		public void RenderString(string text, FontVerticalAlignment valign, FontHorizontalAlignment halign, float scale)
		{
            // store start point
            float x = 0;
            float y = 0;
            float z = 0;

			// Only perform width calculations if the string does not have left/top alignment
			if (valign != FontVerticalAlignment.Top || halign != FontHorizontalAlignment.Left)
			{
				float widthSum = 0;
				float maxSymbolHeight = 0;

				// Compute the total with of the string
				for (int i = 0; i < text.Length; i++)
				{
					// a character without a glyph draws nothing and takes no room
					if ((byte)text[i] < startingChar || (byte)text[i] >= startingChar + numChars)
						continue;

					widthSum += (glyphMetrics[(byte)text[i] - startingChar].gmfCellIncX);

					if (maxSymbolHeight < glyphMetrics[(byte)text[i] - startingChar].gmfBlackBoxY)
						maxSymbolHeight = glyphMetrics[(byte)text[i] - startingChar].gmfBlackBoxY;
				}

				switch (valign)
				{
					case FontVerticalAlignment.Bottom:
						y -= maxSymbolHeight;
						break;
					case FontVerticalAlignment.Middle:
						y -= (maxSymbolHeight / 2);
						break;
				}

				switch (halign)
				{
					case FontHorizontalAlignment.Center:
						x -= (widthSum / 2);
						break;
					case FontHorizontalAlignment.Right:
						x -= widthSum;
						break;
				}
			}

			// Render the font
			Gl.glPushMatrix();
			Gl.glScalef(scale, scale, scale);
			Gl.glTranslatef(x, y, z);      
			Gl.glListBase(listbase);
            Gl.glCallLists(text.Length, Gl.GL_UNSIGNED_BYTE, text);
			Gl.glPopMatrix();	
		}
	}
}
