/*
 * Decodes each embedded .jpg, .bmp or .png resource of an assembly into a bitmap held with its
 * resource name, then finds bitmaps by exact name. Run initImages before any lookup, or lookups
 * return null.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Drawing;

namespace TALLALORResource
{
	public class FRNImages
	{
		private ArrayList _imageHolderList = new ArrayList();
		private string _postFix ="";
		public FRNImages()
		{
		}
		
		public void initImages(Assembly asmbly)
		{
			if (null == asmbly) throw new Exception("initImages has illegal parameter");
			// Clearing first makes a repeat call replace the list instead of adding to it.
			_imageHolderList.Clear();
			string[] filenames = asmbly.GetManifestResourceNames();
			foreach (string filename in filenames)
			{
				// The extension check ignores case, but getImage matches names case-sensitively.
				string s = filename.ToLower();
				if (!s.EndsWith(".jpg") && !s.EndsWith(".bmp") && !s.EndsWith(".png")) continue;
				// While loading, each name is checked against the list, so only its first entry is
				// kept.
				if (null!=getImage(filename)) continue;
				FRNImageHolder imgh = new FRNImageHolder();
				imgh.fileName = filename;
				System.IO.Stream stream = asmbly.GetManifestResourceStream(filename);
				// The as cast stores null if the decoded image is not a Bitmap.
				imgh.image = System.Drawing.Image.FromStream(stream) as Bitmap;
				_imageHolderList.Add(imgh);
			} 
		}
		public Bitmap getImage(string ifilename)
		{
			if (null == ifilename) return null;
			if (ifilename.Length == 0) return null;
			foreach (FRNImageHolder imgh in _imageHolderList)
			{
				if (imgh.fileName==ifilename) return imgh.image;
			}
			return null;
		}

		public Bitmap getImage4PostFixName(string pfName)
		{
            // Example: prefix "sm_" plus "a.png" looks up "sm_a.png".
            pfName = _postFix + pfName;
			return getImage(pfName);
		}
        public string postFix
        {
            set
            {
                _postFix = value;
            }
        }
    }
    class FRNImageHolder
    {
        private Bitmap _bm = null;
        private string _fileName = null;
        public FRNImageHolder()
        {
        }
        public Bitmap image
        {
            get
            {
                return _bm;
            }
            set
            {
                _bm = value;
            }
        }
        public string fileName
        {
            get
            {
                return _fileName;
            }
            set
            {
                _fileName = value;
            }
        }
    }
}
