/*
 * Keeps two linked trees, a chain of levels under _levelHead and a tree of persons under
 * _personHead, where each person carries a level number that getLevelAt turns into a level object.
 * Every change goes through methods that raise the matching event and set the modified flag, and
 * person changes rerun updateDownLine from the head. save writes the model record (only two
 * counts) and then every level and every person as separate records. Loading deserializes the
 * model through the serialization constructor and then needs read on the same stream to rebuild
 * both trees. Cut and paste move person subtrees through a clipboard, and the class also supplies
 * resized bitmaps from embedded resources and two numeric-string checks.
 */
using System;
using System.IO;
using System.Reflection;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections;
using System.Drawing;

namespace AldeZo
{
	/// <summary>
	/// Serialized through ISerializable so only the two counts are stored in the model record; the
	/// levels and persons follow as separate records in the same stream (see save and read).
	/// </summary>
	[Serializable()]
	public class TALLALORModel
		: ISerializable
	{
		/// <summary>
		/// Root of the level chain; addLevel with no parent replaces it, and the other levels hang
		/// below it as children.
		/// </summary>
		private FRNMLMLevel		_levelHead = null;
		/// <summary>
		/// Root of the person tree; every other person is reached through its getAllChildren list.
		/// </summary>
		private FRNMLMPerson	_personHead = null;
		/// <summary>
		/// Raised by addLevel and lowered by removeLevel; getLevelAt and getPersonAt use it as the
		/// upper bound for a level number.
		/// </summary>
		private int				_levelCount = 0;
		private string			_filename = null;
		private Bitmap			_maleBM = null;
		private Bitmap			_femaleBM = null;
		private Bitmap			_capstoneBM = null;
		private Bitmap			_levelHeaderBM = null;
		private Bitmap			_levelBGBM = null;
		private Bitmap			_levelHLBGBM = null;
        private Bitmap          _blankChkBM = null;
        private Bitmap          _postitBM = null;
        private Bitmap          _postitFlagedBM = null;
        private Bitmap          _postitWMBM = null;
        private Bitmap          _postitWMFlagedBM = null;
		/// <summary>
		/// Holds the persons taken by cut or cutChildren until paste empties it.
		/// </summary>
		private TALLALORClipBoard	_clipBoard = new TALLALORClipBoard();
		/// <summary>
		/// Set by the mutating methods and cleared only after save or read.
		/// </summary>
		private bool			_mdlModified = false;
		
		/// <summary>
		/// Totals written by GetObjectData and restored by the serialization constructor; read uses
		/// them to know how many level and person records follow the model record.
		/// </summary>
		private int		_4serLevelCount = 0;	// for loading TALLALOR model
		private int		_4serPersonCount = 0;

        public delegate void personAddedToModelHandler(object obj, EventArgs e);
        public delegate void personRemovedFromModelHandler(object obj, EventArgs e);
        public delegate void levelAddedToModelHandler(object obj, EventArgs e);
        public delegate void levelRemovedFromModelHandler(object obj, EventArgs e);
        public delegate void levelInsertedToModelHandler(object obj, EventArgs e);
		public delegate void printHandler(object parent, EventArgs e);
		public delegate void pasteOverflowHandler(object parent, EventArgs e);


		/// <summary>
		/// Set by printPreview before printPreviewCB is raised, so the handler can read the choice
		/// from the model it receives as sender.
		/// </summary>
		public bool printImage = true;

        public event personAddedToModelHandler personAddedToModelCB = null;
        public event personRemovedFromModelHandler personRemovedFromModelCB = null;
        public event levelAddedToModelHandler levelAddedToModelCB = null;
        public event levelRemovedFromModelHandler levelRemovedFromModelCB = null;
        public event levelInsertedToModelHandler levelInsertedToModelCB = null;
		public event printHandler printCB = null;
		public event printHandler printPreviewCB = null;
		public event pasteOverflowHandler pasteOverflowCB = null;

		/// <summary>
		/// Only the bitmaps are prepared here; both trees start empty.
		/// </summary>
		public TALLALORModel()
		{
			initImages();
		}
		
		/// <summary>
		/// A null father makes per the new root, replacing the current head. Listeners hear about
		/// the person before the model subscribes to its personInfoModifiedCB, and updateDownLine
		/// is rerun from the head after each insertion so downline data stays current.
		/// </summary>
		public void addPerson(FRNMLMPerson per, FRNMLMPerson father)
		{
			if( null == per )
				return;
			if( null == father )
				_personHead = per;
			else
				father.addBasePerson( per );

            if (null != personAddedToModelCB)
                personAddedToModelCB(per, null);

			per.personInfoModifiedCB += 
				new FRNMLMPerson.personInfoModifiedHandler(per_personInfoModifiedCB);
			if( null != _personHead )
				_personHead.updateDownLine();
			_mdlModified = true;
		}

		/// <summary>
		/// Any change to one person's info recomputes the downline from the head, not only from the
		/// changed person.
		/// </summary>
		private void per_personInfoModifiedCB(object obj, System.EventArgs e)
		{
			if( null == _personHead )
				return;
			_personHead.updateDownLine();
			_mdlModified = true;
		}

		/// <summary>
		/// Removing the head only clears the root reference; any other person unlinks itself
		/// through removeHimself. The event fires after unlinking, and the downline is then
		/// recomputed from whatever head remains.
		/// </summary>
		public void removePerson(FRNMLMPerson per)
		{
			if( null == per )
				return;
			if( per == _personHead )
				_personHead = null;
			else
				per.removeHimself();
            if (null != personRemovedFromModelCB)
                personRemovedFromModelCB(per, null);
			if( null != _personHead )
				_personHead.updateDownLine();
			_mdlModified = true;
		}

		/// <summary>
		/// The count rises whether or not a parent is given. A first level with no parent also
		/// creates a root person at level 0 when no person tree exists, through addPerson, so
		/// personAddedToModelCB fires for that person before levelAddedToModelCB fires for the
		/// level.
		/// </summary>
		public void addLevel(FRNMLMLevel lvl, FRNMLMLevel father)
		{
			if( null == lvl )
				return;
			_levelCount++;
			if( null == father )
			{
				_levelHead = lvl;
				if( null == _personHead )
				{
					FRNMLMPerson root = new FRNMLMPerson(null);
					root.level = 0;
					this.addPerson(root, null);
				}
			}
			else
				father.addBasePerson( lvl );
			if( null != levelAddedToModelCB )
				levelAddedToModelCB(lvl, null);
			_mdlModified = true;
		}

		/// <summary>
		/// Removing the head only drops the root reference; any other level unlinks itself. The
		/// count drops by one per call however many levels sat below, so descendants are removed
		/// first, as removeAll and removeAllLevelChildren do.
		/// </summary>
		public void removeLevel(FRNMLMLevel lvl)
		{
			if( null == lvl )
				return;
			if( lvl == _levelHead )
				_levelHead = null;
			else
                lvl.removeHimself();
			_levelCount--;
            if (null != levelRemovedFromModelCB)
                levelRemovedFromModelCB(lvl, null);
			_mdlModified = true;
		}

		/// <summary>
		/// Levels are removed from a list captured before any removal, children before the head.
		/// Persons below the head go through removeAllPersonChildren and then the head itself, each
		/// via removePerson so the removal event fires for every person.
		/// </summary>
		public void removeAll()
		{
			ArrayList al = null;
			if( null != _levelHead )
				al = _levelHead.getAllChildren();
			if( null != al )
			{
				int lvlCnt = al.Count;
				for( int i = 0 ; i < lvlCnt ; i++ )
				{
					FRNMLMLevel flvl = (FRNMLMLevel)al[i];
					if( null == flvl)
						continue;
					removeLevel(flvl);
				}
			}
			if( null != _levelHead )
				removeLevel(_levelHead);
			if( null != _personHead )
			{
				removeAllPersonChildren(_personHead);
				removePerson(_personHead);
			}
			_mdlModified = true;
		}

		/// <summary>
		/// Splices newlvl between plvl and whatever was below it. Example: chain A, B, C with plvl
		/// = A: B (with C still below it) is detached, newlvl is appended to A, then B is
		/// reattached under newlvl, giving A, new, B, C. With plvl null the whole chain goes under
		/// newlvl, which becomes the head.
		/// </summary>
		public FRNMLMLevel insertLevel(FRNMLMLevel newlvl, FRNMLMLevel plvl)
		{
			if( null == newlvl )
				return null;
			//
			// backup the child(ren) of the parent level
			//
			FRNMLMLevel childLevel = null;
			if( null != plvl )
				childLevel = plvl.detachChildLevel();
			else
			{
				childLevel = _levelHead;
				// Clearing the head first makes addLevel treat newlvl as the new root.
				_levelHead = null;
			}
			//
			// append the new level to the parent
			//
			this.addLevel( newlvl, plvl );
			//
			// reattach the child(ren)
			//
            if (null != childLevel)
            {
                // Both levelAddedToModelCB, raised inside addLevel, and levelInsertedToModelCB,
                // raised below, fire for the same insertion.
                newlvl.attachChildLevel(childLevel);
            }
			//
			// Okay, we are done here
			//
			if( null != levelInsertedToModelCB )
				levelInsertedToModelCB(newlvl, null);
			_mdlModified = true;
			return newlvl;
		}

		/// <summary>
		/// Head first, then getAllChildren order, so entry i is level number i + 1 for getLevelAt.
		/// Returns null rather than an empty list when there are no levels.
		/// </summary>
		public ArrayList getAllLevels()
		{
			if( null == _levelHead )
				return null;
			ArrayList retVal = new ArrayList();
			retVal.Add( _levelHead );
			ArrayList downVal = _levelHead.getAllChildren();
			if( null != downVal )
				retVal.AddRange( downVal );
			return retVal;
		}

		public int levelCount
		{
			get
			{
				return _levelCount;
			}
		}

		/// <summary>
		/// Level numbers are 1-based: p = 1 gives the head, p = 3 the third entry of getAllLevels.
		/// Zero, negative, or above _levelCount gives null.
		/// </summary>
		public FRNMLMLevel getLevelAt(int p)
		{
			if( p <= 0 )
			{
				return null;
			}
	
			if( p > _levelCount )
				return null;
			ArrayList al = getAllLevels();
			if( null == al )
				return null;
			if( p > al.Count )
				return null;
			return (FRNMLMLevel)al[p-1];
		}

		/// <summary>
		/// Zero covers both a level with no persons and an out-of-range number.
		/// </summary>
		public int getPersonAtCount(int p)
		{
			ArrayList al = this.getPersonAt(p);
			if( null == al )
				return 0;
			return al.Count;
		}

		/// <summary>
		/// Level 1 is answered by the head alone without scanning; any other level scans every
		/// descendant of the head and keeps those whose level equals p. A level with no matching
		/// person yields null rather than an empty list.
		/// </summary>
		public ArrayList getPersonAt(int p)
		{
			if( p > _levelCount )
				return null;
			if( null == _personHead )
				return null;
			if( 1 == p )
			{
				ArrayList al = new ArrayList();
				al.Add(_personHead);
				return al;
			}
			ArrayList members = _personHead.getAllChildren();
			if( null == members )
				return null;
			ArrayList retVal = null;
			foreach(FRNMLMBasePerson bp in members)
				if( bp.level == p )
				{
					if( null == retVal )
						retVal = new ArrayList();
					retVal.Add( bp );
				}
			return retVal;
		}

		/// <summary>
		/// Each descendant goes through removeLevel so the count and events stay in step, then
		/// tPer's own child list is reset.
		/// </summary>
		public void removeAllLevelChildren(FRNMLMLevel tPer)
		{
			if( null == tPer )
				return;
			ArrayList al = tPer.getAllChildren();
			if( null == al )
				return;
			foreach(FRNMLMLevel lvl in al)
				this.removeLevel( lvl );
			tPer.initChildrenList();
			_mdlModified = true;
		}

		/// <summary>
		/// The descendant list is walked from last to first, each person removed through
		/// removePerson, before per's child list is reset.
		/// </summary>
		public void removeAllPersonChildren(FRNMLMPerson per)
		{
			if( null == per )
				return;
			ArrayList al = per.getAllChildren();
			if( null == al )
				return;
			for( int i = al.Count - 1 ; i >= 0 ; i-- )
			{
				FRNMLMPerson tplmp = (FRNMLMPerson)al[i];
				if( null == tplmp )
					continue;
				this.removePerson(tplmp);
			}
			per.initChildrenList();
			_mdlModified = true;
		}

		/// <summary>
		/// Matches the head by exact name first, then delegates the search below it to getChild;
		/// null when the name or the head is missing.
		/// </summary>
		public FRNMLMBasePerson getLevel(string name)
		{
			if( null == name )
				return null;
			if( null == _levelHead )
				return null;
			if( _levelHead.name == name )
				return _levelHead;
			return _levelHead.getChild(name);
		}	

		/// <summary>
		/// Same lookup over persons; readPerson uses it to find a father by saved name.
		/// </summary>
		public FRNMLMBasePerson getMember(string name)
		{
			if( null == name )
				return null;
			if( null == _personHead )
				return null;
			if( _personHead.name == name )
				return _personHead;
			return _personHead.getChild(name);
		}

		public string filename
		{
			get
			{
				return _filename;
			}
			set
			{
				_filename = value;
			}
		}

		/// <summary>
		/// Stream layout: the model record, then each level head-first, then each person
		/// head-first; read depends on this order and on the counts matching the records written.
		/// Without a filename nothing is written and the modified flag stays set.
		/// </summary>
		public void save()
		{
			if( null == _filename )
				return;
			// Must run before Serialize(this) so GetObjectData writes current counts and each
			// descendant person fills its own saved fields.
			prepare4Serialization();
				
			// FileMode.Create truncates an existing file of the same name.
			Stream strm = File.Open(_filename, FileMode.Create);
			BinaryFormatter bftr = new BinaryFormatter();
			bftr.Serialize(strm, this);
			if( null != _levelHead )
			{
				ArrayList al = new ArrayList();
				al.Add(_levelHead);
				ArrayList jal = _levelHead.getAllChildren();
				if( null != jal )
					al.AddRange( jal );
				foreach(FRNMLMLevel lvl in al)
					bftr.Serialize(strm, lvl);
			}
			if( null != _personHead )
			{
				ArrayList al = new ArrayList();
				al.Add(_personHead);
				ArrayList jal = _personHead.getAllChildren();
				if( null != jal )
					al.AddRange( jal );
				foreach(FRNMLMPerson per in al)
					bftr.Serialize(strm, per);
			}
			strm.Close();
			_mdlModified = false;
		}

		/// <summary>
		/// The person count includes the head: a head with 4 descendants gives 5. Only the
		/// descendants get their own prepare4Serialization call.
		/// </summary>
		private void prepare4Serialization()
		{
			_4serLevelCount = _levelCount;
			
			if( null != _personHead )
			{
				_4serPersonCount = 1;
				ArrayList al = _personHead.getAllChildren();
				if( null != al )
				{
					_4serPersonCount = al.Count + 1;
					foreach(FRNMLMPerson per in al)
						per.prepare4Serialization();
				} 
			}
		}

		/// <summary>
		/// Called on a model that was itself deserialized from strm with the same formatter, so the
		/// counts came from the serialization constructor. Levels are rebuilt as a chain, each
		/// under the previous one. All person records are read before any is linked in, and linking
		/// in saved order relies on a father being linked before his children.
		/// </summary>
		public void read(BinaryFormatter bftr, Stream strm)
		{
			if( null == bftr || null == strm )
				return;
			// Set only now, so the binder applies to the level and person records and not to the
			// model record already read.
			bftr.Binder = new TALLALORModelBinder();	// the levels and members only
			FRNMLMLevel lastLvl = null;
			for( int i = 0 ; i < _4serLevelCount ; i++ )
			{
				FRNMLMLevel lvl = (FRNMLMLevel)bftr.Deserialize(strm);
				this.addLevel( lvl, lastLvl );
				lastLvl = lvl;
			}
			ArrayList al = new ArrayList();
			// Adding the first level above creates a root person when none exists; it is removed
			// here so the saved head can take its place.
			this.removePerson(_personHead);
			for( int i = 0 ; i < _4serPersonCount ; i++ )
			{
				FRNMLMPerson per = (FRNMLMPerson)bftr.Deserialize(strm);
				al.Add(per);
			}
			foreach(FRNMLMPerson per in al)
				readPerson(per);
			_mdlModified = false;
		}

		/// <summary>
		/// A person whose saved father name is not found becomes the head through addPerson with a
		/// null father. After linking, the person is bound to the level object for its level number
		/// and subscribed to that level's info changes.
		/// </summary>
		private void readPerson(FRNMLMPerson per)
		{
			if( null == per )
				return;

			FRNMLMBasePerson father = this.getMember(per.serFatherName);

			addPerson(per, (FRNMLMPerson)father);
			FRNMLMLevel lvl = getLevelAt(per.level);
			if( null != lvl)
			{
				per.setLevel( lvl );
				lvl.levelInfoModifiedCB += 
					new FRNMLMLevel.levelInfoModifiedHandler(per._level_levelInfoModifiedCB);
			}
		}

		/// <summary>
		/// Only the two counts enter the model record; trees and bitmaps are not stored in it.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext ctxt) 
		{
			info.AddValue("_4serLevelCount", _4serLevelCount);
			info.AddValue("_4serPersonCount", _4serPersonCount);
		}

		/// <summary>
		/// Bitmaps are rebuilt from resources because they are not part of the saved data.
		/// </summary>
		public TALLALORModel(SerializationInfo info, StreamingContext cntxt) 
		{
			initImages();
			_4serLevelCount = (int)info.GetValue("_4serLevelCount", typeof(int));
			_4serPersonCount = (int)info.GetValue("_4serPersonCount", typeof(int));
		}
		
		/// <summary>
		/// Each known manifest resource name is loaded and resized to fixed pixel dimensions. Names
		/// are compared exactly, including case, so a resource that is absent or named differently
		/// leaves its bitmap null.
		/// </summary>
		private void initImages()
		{
			Assembly assembly = Assembly.GetExecutingAssembly();
			if( null == assembly )
				return;
			string[] resnames = assembly.GetManifestResourceNames();
			foreach(string str in resnames)
			{
				if( "AldeZo.man.tif" == str )
				{
					Stream strm = assembly.GetManifestResourceStream(str);
					Bitmap bm = Image.FromStream(strm) as Bitmap;
					prepareImage( bm, ref _maleBM, 75, 60 );
				}
				if( "AldeZo.woman.tif" == str )
				{
					Stream strm = assembly.GetManifestResourceStream(str);
					Bitmap bm = Image.FromStream(strm) as Bitmap;
					prepareImage( bm, ref _femaleBM, 60, 60 );
				}
				if( "AldeZo.capstone.tif" == str )
				{
					Stream strm = assembly.GetManifestResourceStream(str);
					Bitmap bm = Image.FromStream(strm) as Bitmap;
					prepareImage( bm, ref _capstoneBM, 200, 140 );
				}
				if( "AldeZo.Levels_Header.tif" == str )
				{
					Stream strm = assembly.GetManifestResourceStream(str);
					Bitmap bm = Image.FromStream(strm) as Bitmap;
					prepareImage( bm, ref _levelHeaderBM, 130, 40 );
				}
				if( "AldeZo.Block-Default.tif" == str )
				{
					Stream strm = assembly.GetManifestResourceStream(str);
					Bitmap bm = Image.FromStream(strm) as Bitmap;
					prepareImage( bm, ref _levelBGBM, 241, 172 );
				}
				if( "AldeZo.Block_on_Mouseover.tif" == str )
				{
					Stream strm = assembly.GetManifestResourceStream(str);
					Bitmap bm = Image.FromStream(strm) as Bitmap;
					prepareImage( bm, ref _levelHLBGBM, 241, 172 );
				}
				if( "AldeZo.blank check.tif" == str )
				{
					Stream strm = assembly.GetManifestResourceStream(str);
					Bitmap bm = Image.FromStream(strm) as Bitmap;
					prepareImage( bm, ref _blankChkBM, 400, 200 );
				}
				if( "AldeZo.post-it-flagged.tif" == str )
				{
					Stream strm = assembly.GetManifestResourceStream(str);
					Bitmap bm = Image.FromStream(strm) as Bitmap;
					prepareImage( bm, ref _postitFlagedBM, 120, 120 );
				}
				if( "AldeZo.post-it.tif" == str )
				{
					Stream strm = assembly.GetManifestResourceStream(str);
					Bitmap bm = Image.FromStream(strm) as Bitmap;
					prepareImage( bm, ref _postitBM, 120, 120 );
				}
				if( "AldeZo.post-it-watermarked.tif" == str )
				{
					Stream strm = assembly.GetManifestResourceStream(str);
					Bitmap bm = Image.FromStream(strm) as Bitmap;
					prepareImage( bm, ref _postitWMBM, 120, 120 );
				}
				if( "AldeZo.post-it-watermarked-flagged.TIF" == str )
				{
					Stream strm = assembly.GetManifestResourceStream(str);
					Bitmap bm = Image.FromStream(strm) as Bitmap;
					prepareImage( bm, ref _postitWMFlagedBM, 120, 120 );
				}
			}
		}
		
		/// <summary>
		/// Draws the whole source onto a new bitmap of the requested size, stretching or shrinking
		/// as needed, then disposes the source. A null source, such as a stream whose image is not
		/// a Bitmap, leaves sinkBM unchanged.
		/// </summary>
		private void prepareImage(Bitmap sourceBM,
			ref Bitmap sinkBM, int imageWidth, int imageHeight)
		{
			if( null == sourceBM )
				return;
			sinkBM = new Bitmap(imageWidth, imageHeight);
			Graphics g = Graphics.FromImage(sinkBM);
			g.DrawImage( sourceBM, 
				new Rectangle(0, 0, sinkBM.Width, sinkBM.Height),
				0, 0, sourceBM.Width, sourceBM.Height, GraphicsUnit.Pixel);
			g.Dispose();
			sourceBM.Dispose();
		}

		public Bitmap maleBM
		{
			get
			{
				return _maleBM;
			}
		}

		public Bitmap femaleBM
		{
			get
			{
				return _femaleBM;
			}
		}

		public Bitmap capstoneBM
		{
			get
			{
				return _capstoneBM;
			}
		}

		public Bitmap blankChkBM
		{
			get
			{
				return _blankChkBM;
			}
		}

		public Bitmap levelHeaderBM
		{
			get
			{
				return _levelHeaderBM;
			}
		}

		public Bitmap levelBGImage
		{
			get
			{
				return _levelBGBM;
			}
		}

		public Bitmap levelHilightBGImage
		{
			get
			{
				return _levelHLBGBM;
			}
		}

        public Bitmap postitBM
        {
            get
            {
                return _postitBM;
            }
        }

        public Bitmap postitWMBM
        {
            get
            {
                return _postitWMBM;
            }
        }

        public Bitmap postitWMFlagedBM
        {
            get
            {
                return _postitWMFlagedBM;
            }
        }

        public Bitmap postitFlagedBM
        {
            get
            {
                return _postitFlagedBM;
            }
        }

		/// <summary>
		/// Accepts digits with at most one dot, and the dot, if present, must sit at index 0 to 2.
		/// Without a dot at most three characters are allowed, and three must be exactly "100".
		/// Examples: "99.5" and "100" pass, "101" fails, "123.4" fails on the dot position, "5.5.5"
		/// fails on the second dot.
		/// </summary>
		public bool isValidPercentage(string str)
		{
			if( null == str )
				return false;
			int strLen = str.Length;
			if( 0 >= strLen )
				return false;
			int dotIndex = str.IndexOf('.');
			if( 2 < dotIndex )
				return false;
			if( -1 == dotIndex && 3 < strLen )
				return false;
			if( -1 == dotIndex && 3 == strLen )
			{
				if( '1' != str[0] || '0' != str[1] || '0' != str[2] )
					return false;
				return true;
			}
			bool once = false;
			foreach (char ch in str)
			{
				if( '.' == ch )
				{
					if( once )
						return false;
					once = true;
					continue;
				}
				if( '0' > ch || '9' < ch )
					return false;
			}
			return true;
		}

		/// <summary>
		/// Same digit and single-dot rule with no limit on length or dot position: "1234.56"
		/// passes, "1,000" fails on the comma.
		/// </summary>
		public bool isValidAmount(string str)
		{
			if( null == str )
				return false;
			int strLen = str.Length;
			if( 0 >= strLen )
				return false;
			bool once = false;
			foreach (char ch in str)
			{
				if( '.' == ch )
				{
					if( once )
						return false;
					once = true;
					continue;
				}
				if( '0' > ch || '9' < ch )
					return false;
			}
			return true;
		
		}

		/// <summary>
		/// No printing happens here; printCB is raised with the model as sender.
		/// </summary>
		public void print()
		{
			if( null != printCB )
				printCB(this, null);
		}

		public void printPreview(bool prntImage)
		{
			printImage = prntImage;
			if( null != printPreviewCB )
				printPreviewCB(this, null);
		}

		public bool isClipboardEmpty
		{
			get
			{
				return _clipBoard.isEmpty;
			}
		}

		/// <summary>
		/// init empties the clipboard first, so afterwards it holds only this person.
		/// </summary>
		private void add2ClipBoard(FRNMLMPerson per)
		{
			if( null == per )
				return;
			_clipBoard.init();
			_clipBoard.add(per);
		}

		/// <summary>
		/// Only direct children are stored; their own descendants stay attached to them. An empty
		/// or missing child list leaves the clipboard as it was.
		/// </summary>
		private void addChildren2ClipBoard(FRNMLMPerson per)
		{
			if( null == per )
				return;
			ArrayList retVal = per.getDirectChildren();
			if( null == retVal )
				return;
			int retLen = retVal.Count;
			if( 0 >= retLen )
				return;
			this._clipBoard.init();
			foreach(object tp in retVal)
				_clipBoard.add(tp);
		}

		/// <summary>
		/// The person is stored, marked cut and detached from its father while keeping its own
		/// subtree. Removal events fire for it and each descendant, but none goes through
		/// removePerson, so the whole subtree can come back through paste.
		/// </summary>
		public void cut(FRNMLMPerson per)
		{
			if( null == per )
				return;
			add2ClipBoard(per);
			per.isCut = true;
			per.detach();
			ArrayList cutList = new ArrayList();
			cutList.Add(per);
			if( null != per.getAllChildren() )
				cutList.AddRange(per.getAllChildren());
			foreach(FRNMLMPerson tpmp in cutList)
				if( null != this.personRemovedFromModelCB )
					personRemovedFromModelCB(tpmp, null);
			if( null != _personHead )
				_personHead.updateDownLine();
			_mdlModified = true;
		}

		/// <summary>
		/// The descendant list is captured before detachAllChildren so removal events can still be
		/// raised for every detached descendant. Only direct children get isCut.
		/// </summary>
		public void cutChildren(FRNMLMPerson per)
		{
			if( null == per )
				return;
			addChildren2ClipBoard(per);
			ArrayList retVal = per.getDirectChildren();
			if( null == retVal )
				return;
			foreach(FRNMLMPerson tpmp in retVal)
				tpmp.isCut = true;
			ArrayList cutList = per.getAllChildren();
            per.detachAllChildren();
			if( null != cutList )
				foreach(FRNMLMPerson tpmp in cutList)
				if( null != this.personRemovedFromModelCB )
					personRemovedFromModelCB(tpmp, null);
			if( null != _personHead )
				_personHead.updateDownLine();
			_mdlModified = true;
		}

		/// <summary>
		/// Refuses the paste when the deepest clipboard subtree would pass the last level: with 5
		/// levels, a target at level 3 and a subtree two deep, 2 + 3 &gt;= 5 raises pasteOverflowCB
		/// and changes nothing. Otherwise each stored person is attached under per, matched to the
		/// level object for its level number after addPerson, and its descendants are renumbered by
		/// pasteChildren; the clipboard is then emptied.
		/// </summary>
		public void paste(FRNMLMPerson per)
		{
			if( null == per )
				return;
			
			ArrayList pasteList = this._clipBoard.getValue();
			int cuttedDec = getMaxDecendantCount(pasteList);
			if( cuttedDec + per.level >= levelCount )
			{
				if( null != pasteOverflowCB )
					pasteOverflowCB(null, null);
				return;
			}

			if( null != pasteList )
				foreach(FRNMLMPerson tpmp in pasteList)
				{
					tpmp.isCut = false;
					this.addPerson( tpmp, per );
					tpmp.resetLevelInfo( getLevelAt( tpmp.level ) );
					pasteChildren(tpmp);
				}
			_clipBoard.init();
			if( null != _personHead )
				_personHead.updateDownLine();
		}

		/// <summary>
		/// Largest getDecendantCount among the clipboard entries; 0 for a null or empty list.
		/// </summary>
		private int getMaxDecendantCount(ArrayList pasteList)
		{
			if( null == pasteList )
				return 0;
			int retVal = 0;
			foreach(FRNMLMBasePerson tbp in pasteList)
				if( retVal < tbp.getDecendantCount() )
					retVal = tbp.getDecendantCount();
			return retVal;
		}

		/// <summary>
		/// Renumbers each child as its parent's level plus one, depth first, and raises
		/// personAddedToModelCB for it after its own subtree has been renumbered.
		/// </summary>
		private void pasteChildren(FRNMLMPerson per)
		{
			if( null == per )
				return;
			ArrayList al = per.getDirectChildren();
			if( null == al )
				return;
			foreach(FRNMLMPerson tpmp in al)
			{
				tpmp.level = per.level + 1;
				tpmp.resetLevelInfo( getLevelAt( tpmp.level ) );
				pasteChildren(tpmp);
                if (null != personAddedToModelCB)
                    personAddedToModelCB(tpmp, null);
			}
		}

		/// <summary>
		/// True after any change made through this class until the next save or read.
		/// </summary>
		public bool isModified
		{
			get
			{
				return _mdlModified;
			}
		}

        /// <summary>
        /// Constant false for this model.
        /// </summary>
        public bool isFRNversion
        {
            get
            {
                return false;
            }
        }
	}
}
