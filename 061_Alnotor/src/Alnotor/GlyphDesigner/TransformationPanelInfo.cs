/*
 * Records one host panel of the designer: its bounds, rotation angle, transform matrix as six
 * floats, its glyph's captured state and the component's name on the page. The two-argument
 * constructor reads all of this from a live panel and its page; the parameterless one is for
 * XmlSerializer, after which Restore rebuilds the Matrix and the glyph. RestoreMatrix, with
 * CreatePoints and CalcRectangle, derives a rotation matrix that keeps the rotated shape's
 * bounding box at the original top-left. CheckDevXBarCodeGlyph uses it to turn a barcode's own
 * orientation into panel rotation.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using Alnotor.GlyphDesigner.LabelDesign;
using DevExpress.XtraReports.UI;
using Special.Design;
using Special.Gui;

namespace Alnotor.GlyphDesigner
{
    public class TransformationPanelInfo 
    {
        #region Private fields

        [NonSerialized]
        private TransformationHostPanel panel;
        [NonSerialized]
        private GlyphDesignerPage designPage;
        
        private Special.Drawing.Rectangle bounds;
        private float rotationAngle;
        private float[] matrixElements;
        [NonSerialized]
        private Matrix matrix;
        private GlyphInfo glyphInfo;

        private string componentName;
        #endregion

        #region Methods

        public TransformationPanelInfo(TransformationHostPanel panel, GlyphDesignerPage designPage)
        {
            this.panel = panel;
            this.designPage = designPage;
            CollectInfo();
        }

        public TransformationPanelInfo() 
        {
        }
        #endregion

        #region Properties

        public Special.Drawing.Rectangle Bounds
        {
            get
            { 
                return bounds;
            }
            set
            {
                bounds = value;
            }
        }

        public float RotationAngle
        {
            get
            { 
                return rotationAngle;
            }
            set
            {
                rotationAngle = value;
            }
        }

        public float[] MatrixElements
        {
            get
            { 
                return matrixElements;
            }
            set
            {
                matrixElements = value;
            }
        }

        /// <summary>
        /// Read-only, so XmlSerializer does not write it; only MatrixElements persists. It is null
        /// until Restore or RestoreMatrix builds it.
        /// </summary>
        public Matrix Matrix
        {
            get
            {
                return matrix;
            }
        }

        public GlyphInfo GlyphInfo
        {
            get
            { 
                return glyphInfo;
            }
            set
            {
                glyphInfo = value;
            }
        }

    public string ComponentName
    {
      get
      { 
          return componentName;
      }
      set
      {
          componentName = value;
      }
    }

        #endregion

        /// <summary>
        /// Requires the panel to have at least one child and one transform group, and its design
        /// block's designer to be a GlyphVisualDesigner; only the first child and the first group
        /// are recorded.
        /// </summary>
        private void CollectInfo()
        {
            bounds = panel.Bounds;
            DesignBlock block = designPage.GetDesignBlockByVisual(panel);
            GlyphVisualDesigner designer = block.VisualDesigner as GlyphVisualDesigner;
            rotationAngle = designer.RotationAngle;


            Glyph visual = panel.Children[0];
      glyphInfo =  new GlyphInfo(visual);
      componentName = designPage.NamingService.GetName(block.Component);

      matrixElements = panel.TransformGroups[0].Matrix.Elements;

        }

    /// <summary>
    /// Returns the axis-aligned bounding box of the points; pnts must hold at least one point. For
    /// example, (0,0), (0,100), (-40,100), (-40,0) gives X -40, Y 0, width 40, height 100.
    /// </summary>
    public static RectangleF CalcRectangle(PointF[] pnts)
    {
      PointF pnt = pnts[0];
      float minX = pnt.X;
      float maxX = minX;
      float minY = pnt.Y;
      float maxY = minY;
      for(int i=1;i<pnts.Length;i++)    
      {
        pnt = pnts[i];
        if (pnt.X < minX)
          minX = pnt.X;
        if (pnt.X > maxX)
          maxX = pnt.X;
        
        if (pnt.Y < minY)
          minY = pnt.Y;
        if (pnt.Y > maxY)
          maxY = pnt.Y;
      }
      return new RectangleF(minX, minY, maxX-minX, maxY-minY);
    }

    /// <summary>
    /// Returns the corners in the order top-left, top-right, bottom-right, bottom-left.
    /// </summary>
    public static PointF[] CreatePoints(RectangleF rect)
    {
      PointF[] pnts = new PointF[] 
      {
        rect.Location, 
        new PointF(rect.Location.X+rect.Width, rect.Location.Y),
        new PointF(rect.Location.X+rect.Width, rect.Location.Y+rect.Height),
        new PointF(rect.Location.X, rect.Location.Y+rect.Height)
      };
      return pnts;
    }

    /// <summary>
    /// Rotates by RotationAngle about the top-left corner of componentSize, then appends a shift
    /// that moves the rotated corners' bounding box back to that corner. For (0,0,100,40) at 90°,
    /// the corners map to (0,0), (0,100), (-40,100), (-40,0), so dx = -40, dy = 0, and
    /// Translate(40,0) places the shape at (0,0,40,100). The result is stored both here and on
    /// panel, which may be this same instance.
    /// </summary>
    public void RestoreMatrix(RectangleF componentSize, TransformationPanelInfo panel)
    {
      Matrix mx = new Matrix();
      PointF rotationCentr = componentSize.Location;
      mx.RotateAt(this.RotationAngle, rotationCentr, MatrixOrder.Append);
        
      PointF[] pnts = CreatePoints(componentSize);
        
      
      mx.TransformPoints(pnts);
      RectangleF bounds = CalcRectangle(pnts);
      float dx = bounds.Location.X - componentSize.X;
      float dy = bounds.Location.Y - componentSize.Y;
      mx.Translate(-dx, -dy, MatrixOrder.Append);
      this.matrix = mx;
      this.MatrixElements = mx.Elements;

      panel.matrix = matrix;
      panel.MatrixElements = matrix.Elements;
    }
    /// <summary>
    /// Returns false unless visual is a DevXBarCodeGlyph whose orientation is not Normal. Otherwise
    /// it maps the orientation to RotationAngle (clockwise 90, counterclockwise 270, upside down
    /// 180) and swaps width and height for quarter turns. It resets the barcode to Normal so the
    /// rotation is not applied twice, then builds the matrix from the new size. For example, a
    /// 100×40 clockwise barcode becomes 40×100 and rotates back into a 100×40 box at the origin.
    /// </summary>
    public bool CheckDevXBarCodeGlyph(Glyph visual, TransformationPanelInfo panel)
    {
      DevXBarCodeGlyph barCodeGlyph = visual as DevXBarCodeGlyph;
      if (barCodeGlyph == null)
        return false;
          
      XRBarCodeOrientation orient = barCodeGlyph.BarCode.Orientation;
      if (orient == XRBarCodeOrientation.Normal)
        return false;

      if (orient == XRBarCodeOrientation.RotateCounterclockwise)
      {
        RotationAngle = 270.0f;
        barCodeGlyph.Size = new Size(barCodeGlyph.Size.Height, barCodeGlyph.Size.Width);
      }
      else if (orient == XRBarCodeOrientation.RotateClockwise) 
      {
        RotationAngle = 90.0f;
        barCodeGlyph.Size = new Size(barCodeGlyph.Size.Height, barCodeGlyph.Size.Width);
      }
             
      else if (orient == XRBarCodeOrientation.UpsideDown) 
            {
        RotationAngle = 180.0f;
            }
      barCodeGlyph.BarCode.Orientation = XRBarCodeOrientation.Normal;
                              
      RestoreMatrix(new RectangleF(0.0f, 0.0f,  barCodeGlyph.Size.Width, barCodeGlyph.Size.Height), panel);                      
      return true;
    }
        /// <summary>
        /// Needs six MatrixElements, in Matrix.Elements order, and a GlyphInfo filled by
        /// deserialization; returns that GlyphInfo's glyph with its stored values applied.
        /// </summary>
        public Glyph Restore() 
        {
            matrix = new Matrix(matrixElements[0], matrixElements[1], matrixElements[2], matrixElements[3], matrixElements[4], matrixElements[5]);

            Glyph glyph = glyphInfo.Restore();
            return glyph;
        }
    }
}
