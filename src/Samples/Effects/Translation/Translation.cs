 using System;
 using System.IO;
 using System.Drawing;
 using SwfDotNet.IO;
 using SwfDotNet.IO.Tags;
 using SwfDotNet.IO.Tags.Types;

namespace SwfDotNet.IO.Samples.Effects.Translation
{
	/// <summary>
	/// This creates an Flash SWF file that demostrates translating an image accross the Stage by 
	/// manipulating a shape. Right now it's being done in such a way where you would either need 
	/// to play the shape out slowly, or pause after each frame in order to see it animate as intended.
	/// </summary>
	class Translation
	{
		////////////////////
		// Just in case...
		////////////////////
		public Translation()
		{
		}

		////////////////////
		// Main
		////////////////////
		[STAThread]
		static void Main(string[] args)
		{
			// Parameters
			string imgFile = "img.jpg";       // Our image that we will be drawing in the SWF
			string swfFile = "test_translation.swf"; // Output File
			int INC = 20;                     // Big step between points for square definition
					
			// Place it here
			int xShape = 200;
			int yShape = 200;
	
			/* Intial points */
			int x1, x2, x3, x4;
			int y1, y2, y3, y4;
			
			/* Shape states */
			x1 = 0; y1 = 0;
			// With INC = 20 the states are 0, 20, 60 and 100 pixels, each later step twice the
			// first.
			x2 = x1 + INC; y2 = y1 + INC;
			x3 = x2 + 2 * INC; y3 = y2 + 2 * INC;
			x4 = x3 + 2 * INC; y4 = y3 + 2 * INC;	
	
			// Get the image.  We need this so we know how big 
			// of an image to start with, and how big our bounding square should be.
			Image im = Image.FromFile(imgFile);
			// Integer division drops the odd pixel of an odd width or height.
			int xHalf = im.Width / 2;
			int yHalf = im.Height / 2;

			/////////////////////////////////////////////
			// Describe the Movie
			/////////////////////////////////////////////
			Swf swf = new Swf();
				
			// Define the bounds of the movie (stage).  Just large enough to
			// fit all of the data we create
			swf.Size = new Rect(0, 0, 
				(xShape + xHalf) * 20, 
				(yShape + yHalf) * 20 );

			
			// Format it as a version 5 SWF
			swf.Version = 5;

			
			// Also, set the background color 
			swf.Tags.Add(new SetBackgroundColorTag(255, 255, 255)); // white
				
			
			////////////////////////////////
			// Add the Bitmap to the SWF
			////////////////////////////////
			ushort bitmapId = swf.GetNewDefineId();
			swf.Tags.Add(DefineBitsJpeg2Tag.FromImage(bitmapId, im));
	

			/////////////////////////////////////////
			// Describe the Shape (a square)
			/////////////////////////////////////////
			DefineShapeTag ds = new DefineShapeTag();
			ds.CharacterId = swf.GetNewDefineId();
			// The bounding rectangle of the Shape that is the 
			// initial size of our image
			ds.Rect = new Rect(
				xShape * 20 - 1,      // left (overlaping a pixel or two, is neccesary)
				yShape * 20 - 1,      // top (overlaping a pixel or two, is neccesary)
				(xShape + xHalf) * 20 - 1, // right
				(yShape + yHalf) * 20 - 1  // bottom
			);
			
			// Fill Styles (a placeholder bitmap and our image)
			FillStyleCollection fsc = new FillStyleCollection();
			// This placeholder takes fill index 1 so the image fill lands at index 2.
			fsc.Add(new BitmapFill(
					FillStyleType.ClippedBitmapFill,
					65535,                // non-existant Bitmap ID
					new Matrix(0, 0, 20, 20)
				));
			
			fsc.Add(new BitmapFill(
					FillStyleType.ClippedBitmapFill,
					bitmapId,                // our image ID
					new Matrix(xShape*20-1, yShape*20-1,   // positioned at xShapeStart, yShapeStart...
						20*xHalf*1.0/im.Width, 20*yHalf*1.0/im.Height)	   	   // .. and scale it to size of our box
				));
			
			// Line Style - We don't need one so write empty
			LineStyleCollection lsc = new LineStyleCollection();
			
			// Shape Records
			ShapeRecordCollection src = new ShapeRecordCollection();
			src.Add(new StyleChangeRecord(
					xShape*20-1,      // move a little us to not start directly on the edge
					yShape*20-1,
					2));   // Select the Image
			// Edges are relative deltas in twips and sum to zero, closing the rectangle back at
			// its start.
			src.Add(new StraightEdgeRecord(xHalf*20,0));
			src.Add(new StraightEdgeRecord(0,yHalf*20));
			src.Add(new StraightEdgeRecord(-xHalf*20,0));
			src.Add(new StraightEdgeRecord(0,-yHalf*20));
			src.Add(new EndShapeRecord());
			// Finalize the Shape with Styles
			ds.ShapeWithStyle = new ShapeWithStyle(fsc, lsc, src);
			

			// The Actual Shape and placement on screen
			swf.Tags.Add(ds);  // define the shape
			// The first frame shows the shape untranslated.
			swf.Tags.Add(new PlaceObject2Tag(ds.CharacterId, 1, 0, 0));
			swf.Tags.Add(new ShowFrameTag());

			// The move flag updates the character already at depth 1, so the depth must stay the
			// same as in the first placement. The negated offsets shift the shape 20, 60, then 100
			// pixels up and left.
			swf.Tags.Add(new PlaceObject2Tag(ds.CharacterId, 1, -20*x2, -20*y2, true));   // Current State
			swf.Tags.Add(new ShowFrameTag());
			swf.Tags.Add(new PlaceObject2Tag(ds.CharacterId, 1, -20*x3, -20*y3, true));   // Current State
			swf.Tags.Add(new ShowFrameTag());
			swf.Tags.Add(new PlaceObject2Tag(ds.CharacterId, 1, -20*x4, -20*y4, true));   // Current State
			swf.Tags.Add(new ShowFrameTag());
			swf.Tags.Add(new EndTag());
			

			/////////////////////////////////////////////
			// Save it to an output file
			/////////////////////////////////////////////
			SwfWriter sw = new SwfWriter(swfFile);
			sw.Write(swf);
			sw.Close();

			// Cleanup
			im.Dispose();
		}
	}
}
