/*
 * Models one node of a parent/child tree of people: each node keeps a name, a depth level, gross
 * and net percentages, a back reference to its father and an ArrayList of direct children.
 * Structural edits go through addBasePerson, removeHimself/removeChild and the detach methods, and
 * the level setter pushes parent level + 1 down the whole subtree, so after addBasePerson or
 * removeChild every node sits one level below its father. Most mutators raise modifiedCB so a
 * listener can refresh. Only scalar fields are serialized; the father link is kept as a name that
 * prepare4Serialization must fill in first, and children are not written at all.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;

namespace AldeZo {
  [Serializable]
  public class FRNMLMBasePerson: ISerializable {
    #region Delegate

    public delegate void modifiedHandler(object obj, EventArgs e);
    /// <summary>
    /// Always raised with null EventArgs, so handlers must not read e.
    /// </summary>
    public event modifiedHandler modifiedCB;

    #endregion

    #region Private Members

    /// <summary>
    /// Depth in the tree; a root keeps 1 unless set, and the level setter keeps each child at its
    /// father's level + 1.
    /// </summary>
    private int _level = 1;
    private string _name = null;
    private FRNMLMBasePerson _father = null;

    private float _percentage = 0;

    /// <summary>
    /// Direct children in order; removeChild resets it to null when the last child goes, but
    /// detachChild and detachAllChildren can leave it empty.
    /// </summary>
    private ArrayList _childrenList = null;

    private int _siblingIndex = 1;

    /// <summary>
    /// Filled only by prepare4Serialization, because the father reference itself is not serialized.
    /// </summary>
    private string _4serFatherName = null;

    // 1.1
    private bool _isGross = true;
    private float _netPercentage = 0;

    #endregion

    #region Public Members

    public FRNMLMBasePerson() {
    }

    #endregion

    #region Public Accessor Methods

    public int level {
      get { return _level; }
      // Raises modifiedCB for this node first, then sets every child to this level + 1, which
      // recurses, so one assignment renumbers the whole subtree: setting 2 makes children 3 and
      // grandchildren 4, each raising its own event.
      set {
        _level = value;
        if (null != modifiedCB)
          modifiedCB(this, null);

        if (null == _childrenList)
          return;

        foreach (FRNMLMBasePerson per in _childrenList) {
          per.level = _level + 1;
        }
      }
    }

    public string name {
      get { return _name; }
      set {
        _name = value;
        if (null != modifiedCB)
          modifiedCB(this, null);
      }
    }

    public FRNMLMBasePerson father {
      get { return _father; }
      set {
        _father = value;
        if (null != modifiedCB)
          modifiedCB(this, null);
      }
    }

    /// <summary>
    /// Appends per as the last child, points it at this node and renumbers its subtree from this
    /// level + 1; null is ignored, and per is added without being removed from any list it is
    /// already in.
    /// </summary>
    public void addBasePerson(FRNMLMBasePerson per) {
      if (null == per)
        return;

      if (null == _childrenList)
        _childrenList = new ArrayList();

      _childrenList.Add(per);
      per.father = this;
      per.level = this.level + 1;

      if (null != modifiedCB)
        modifiedCB(this, null);
    }

    /// <summary>
    /// Searches the whole subtree depth-first, not only direct children, and returns the first
    /// exact name match; null for a null name or no match.
    /// </summary>
    public FRNMLMBasePerson getChild(string name) {
      if (null == name)
        return null;

      ArrayList chldList = getAllChildren();
      if (null == chldList)
        return null;

      foreach (FRNMLMBasePerson per in chldList) {
        if (name == per.name)
          return per;
      }

      return null;
    }

    /// <summary>
    /// Removes this node but keeps its descendants in the tree: the father takes this node's
    /// children in its place (see removeChild); a root does nothing.
    /// </summary>
    public void removeHimself() {        
      if (null == _father)
        return;

      _father.removeChild(this);
    }

    private void removeChild(FRNMLMBasePerson cld) {
      if (null == cld)
        return;

      if (null == _childrenList)
        return;

      if (!_childrenList.Contains(cld))
        return;

      int index = _childrenList.IndexOf(cld);
      ArrayList childrenList = cld.getDirectChildren();
      int count = 0;
      if (null != childrenList)
        count = childrenList.Count;

      // Make the children siblings, subtract 1 level from their level
      for (int i = count-1; i >= 0; i--) {
        FRNMLMBasePerson fr = (FRNMLMBasePerson)childrenList[i];
        // Lowering a child's level also renumbers that child's own subtree through the level
        // setter.
        fr.level = fr.level - 1;
        fr.father = this;

        // Walking backwards while inserting at one index keeps the original order: with cld at
        // index 2 and children a, b, c, inserting c, then b, then a at 2 gives a, b, c, cld.
        _childrenList.Insert(index, childrenList[i]);
      }
      
      // cld now sits after its former children, so removing it leaves them in its old slot.
      _childrenList.Remove(cld);

      if (0 >= _childrenList.Count)
        _childrenList = null;

      // Must come after the inserts: getDirectChildren returned this same ArrayList, so clearing
      // it earlier would lose the children. cld's father field still points here.
      cld.initChildrenList();

      if (null != modifiedCB)
        modifiedCB(this, null);
    }

    public virtual float percentage {
      get { return _percentage; }
      set {
        // Stored rounded to two decimal places, e.g. 12.3456 becomes 12.35.
        _percentage = (float)(Math.Round(value, 2));

        if (null != modifiedCB)
          modifiedCB(this, null);
      }
    }

    /// <summary>
    /// Write-only; invalid text is ignored and the old value stays, e.g. "150" or "1.2.3" change
    /// nothing while "7.5" sets 7.5.
    /// </summary>
    public virtual string percentageStr {
      set {
        string str = value;
        if (null == str)
          return;

        if (!isValidPercentage(str))
          return;

        float per = str2percentage(str);
        if (-1 == per)
          return;

        this.percentage = per;
      }
    }

    /// <summary>
    /// Builds the value digit by digit: "12.25" gives inter 12, decimalPart 25 and round 100, so 12
    /// + 25/100 = 12.25. Null or empty gives -1; callers run isValidPercentage first to keep out
    /// other characters.
    /// </summary>
    private float str2percentage(string str) {
      if (null == str)
        return -1;

      int len = str.Length;

      if (0 >= len)
        return -1;

      // calculate
      double inter = 0;
      double decimalPart = 0;
      double round = 1;
      bool pointCome = false;
      for (int i = 0; i < len; i++) {
        char ch = str[i];
        if ('.' == ch) {
          // cannot be multiple points
          pointCome = true;
        } else {
          int cha = ch - '0';
          if (!pointCome)
            inter = inter * 10 + cha;
          else {
            decimalPart = decimalPart * 10 + cha;
            round *= 10;
          }
        }
      }
      return (float)(inter + decimalPart / round);
    }

    // valid percentage has at most 2 digits before the point, or is 100
    public bool isValidPercentage(string str) {
      if (null == str)
        return false;
      
      int len = str.Length;
      if (0 >= len)
        return false;

      int indexOf = str.IndexOf('.');
      // A point at index 3 or later means three or more whole digits, e.g. "123.4", so even
      // "100.0" fails.
      if (2 < indexOf)
        return false;

      // Without a point, one or two digits pass the loop below and three digits must be exactly
      // "100".
      if (-1 == indexOf && 3 < len)
        return false;

      if (-1 == indexOf && 3 == len) {
        // can only be 100
        if ('1' == str[0] && '0' == str[1] && '0' == str[2])
          return true;
          
        return false;
      }
      
      bool pointCame = false;
      foreach (char ch in str) {
        if ('.' == ch) {
          if (pointCame)
            return false;
          else
            pointCame = true;

          continue;
        }
        if (ch < '0' || ch > '9')
          return false;
      }

      return true;
    }

    public int childCount {
      get {
        if (null == _childrenList)
          return 0;
        return _childrenList.Count;
      }
    }

    /// <summary>
    /// Flattens the subtree depth-first, each child followed by its own descendants; returns null,
    /// not an empty list, when there are none.
    /// </summary>
    public ArrayList getAllChildren() {
      if (null == _childrenList)
        return null;

      int hitCount = _childrenList.Count;
      if (0 >= hitCount)
        return null;

      ArrayList retList = new ArrayList();

      for (int i = 0; i < hitCount; i++) {
        FRNMLMBasePerson chld = (FRNMLMBasePerson) _childrenList[i];
        if (null == chld)
          continue;

        retList.Add(chld);
        ArrayList tmpList = chld.getAllChildren();
        if (null != tmpList)
          retList.AddRange(tmpList);
      }
      return retList;
    }

    /// <summary>
    /// Returns the live internal list, not a copy, or null; changing it changes the tree.
    /// </summary>
    public ArrayList getDirectChildren() {
      return _childrenList;
    }

    public void initChildrenList() {
      if (null != _childrenList)
        _childrenList.RemoveRange(0, _childrenList.Count);
      _childrenList = null;
    }

    #endregion

    #region Serialization Methods and Constructor

    /// <summary>
    /// Writes only scalar fields; father, children and event subscribers are left out, so a reader
    /// must rebuild the tree, e.g. from serFatherName.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext ctxt) {
      info.AddValue("_level", _level);
      info.AddValue("_name", _name);
      info.AddValue("_percentage", _percentage);
      info.AddValue("_siblingIndex", _siblingIndex);
      info.AddValue("_4serFatherName", _4serFatherName);

      // 1.1 Net Margin
      info.AddValue("_netPercentage", _netPercentage);
      info.AddValue("_isGross", _isGross);
    }

    /// <summary>
    /// Every key written above must be present, including the net margin pair, or GetValue throws
    /// SerializationException; father and children start null.
    /// </summary>
    public FRNMLMBasePerson(SerializationInfo info, StreamingContext cntxt) {
      _level = (int)info.GetValue("_level", typeof(int));
      _name = (string)info.GetValue("_name", typeof(string));
      _percentage = (float)info.GetValue("_percentage", typeof(float));
      _siblingIndex = (int)info.GetValue("_siblingIndex", typeof(int));
      _4serFatherName = (string)info.GetValue("_4serFatherName", typeof(string));

      // 1.1 Net Margin
      _netPercentage = (float)info.GetValue("_netPercentage", typeof(float));
      _isGross = (bool) info.GetValue("_isGross", typeof(bool));
    }

    /// <summary>
    /// Must run before serializing for the father link to be saved; on a root the stored name is
    /// left as it was.
    /// </summary>
    public void prepare4Serialization() {
      if (null != _father)
        _4serFatherName = _father.name;
    }

    public string serFatherName {
      get { return _4serFatherName; }
    }

    /////////////////////////////////////////////////////////////////////////////////
    /// 1.1
    ////////////////////////////////////////////////////////////////////////////////
    #region 1.1 net margin related code

    // 1.1 Net margin related code.
    public bool isGross {
      get { return _isGross; }
      // Unlike the percentage setters, this raises no modifiedCB.
      set { _isGross = value; }
    }

    public virtual float netPercentage {
      get { return _netPercentage; }
      set {
        _netPercentage = (float)Math.Round(value, 2);

        if (null != modifiedCB)
          modifiedCB(this, null);
      }
    }

    public virtual string netPercentageStr {
      set {
        string str = value;
        if (null == str)
          return;

        if (!isValidPercentage(str))
          return;

        float per = str2percentage(str);
        if (-1 == per)
          return;

        this.netPercentage = per;
      }
    }
    #endregion 1.1

    #endregion

    public void detach() {
      if (null == _father)
        return;

      // Only the father's list changes; _father still refers to the old father.
      _father.detachChild(this);

      // Do not update child level setting here,
      // Let caller update childrens level ......
    }

    /// <summary>
    /// Removes cld by reference without touching its father field or its children; a cld not in the
    /// list changes nothing, yet modifiedCB still fires.
    /// </summary>
    public void detachChild(FRNMLMBasePerson cld) {
      if (null == cld)
        return;

      if (null == _childrenList)
        return;

      _childrenList.Remove(cld);

      if (null != modifiedCB)
        modifiedCB(this, null);
    }

    /// <summary>
    /// Leaves an empty, non-null list, so childCount is 0 and getAllChildren returns null; the
    /// former children keep their father references.
    /// </summary>
    public void detachAllChildren() {
      if (null == _childrenList)
        return;

      _childrenList.RemoveRange(0, _childrenList.Count);

      if (null != modifiedCB)
        modifiedCB(this, null);
    }

    /// <summary>
    /// Returns how many levels the deepest descendant lies below this node, not how many
    /// descendants there are: at level 1 with a grandchild at level 3 it gives 2, and 0 with no
    /// children.
    /// </summary>
    public int getDecendantCount() {
      int maxLevel = this.level;
      ArrayList chlds = getAllChildren();

      if (null != chlds)
        foreach (FRNMLMBasePerson per in chlds) {
          if (maxLevel < per.level)
            maxLevel = per.level;
        }

      return maxLevel - this.level;
    }
  }
}
