/*
 * Extends the tree node with a person's sales, contact details, a cut flag and a link to an
 * FRNMLMLevel whose percentages the person copies. The constructor and resetLevelInfo subscribe to
 * that level's levelInfoModifiedCB, and the handler copies its percentage, net percentage and
 * gross flag whenever the level reports a change. updateDownLine totals a percentage-weighted
 * share of the sales of every uncut descendant and reports it through downLineModifiedCB.
 * Percentage changes raise personInfoModifiedCB after the base modifiedCB, while sales changes
 * raise only personInfoModifiedCB. Serialization adds a version number so data without the contact
 * fields can still be read.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;

namespace AldeZo {
  [Serializable]
  public class FRNMLMPerson: FRNMLMBasePerson, ISerializable {
    #region Delegate

    public delegate void personInfoModifiedHandler(object obj, EventArgs e);
    /// <summary>
    /// Raised with null EventArgs after sales or any percentage property is set.
    /// </summary>
    public event personInfoModifiedHandler personInfoModifiedCB;

    public delegate void downLineModifiedHandler(object obj, EventArgs e);
    public event downLineModifiedHandler downLineModifiedCB;
    #endregion

    #region Private Members

    private double _sales = 0;
    private double _commision = 0;
    private double _downLine = 0;

    private double _total = 0;

    private Sex _sex = Sex.SEX_MALE;

    // 1.1
    private FRNMLMLevel _level = null;
    /// <summary>
    /// Set across a whole subtree by the isCut setter; cut people are left out of updateDownLine.
    /// </summary>
    private bool _isCut = false;

    #endregion

    #region Public Members and Constructor
    
    public DateTime dob = System.DateTime.Today;
    public string address1 = "";
    public string address2 = "";
    public string city = "";
    public string state = "";
    public string zip = "";
    public string phone = "";
    public string email = "";
    public string notes = "";
    
    public enum Sex { SEX_NOTDEFINED, SEX_MALE, SEX_FEMALE };

    /// <summary>
    /// Copies the level's percentages and gross flag but not its level number, then subscribes so
    /// later level edits reach this person; with a null lvl the percentages stay zero and no level
    /// is followed.
    /// </summary>
    public FRNMLMPerson(FRNMLMLevel lvl) {
      name = "New Member";

      if (null != lvl) {
        percentage = lvl.percentage;
        isGross = lvl.isGross;
        netPercentage = lvl.netPercentage;

        // 2.1
        _level = lvl;
        _level.levelInfoModifiedCB += new FRNMLMLevel.levelInfoModifiedHandler(_level_levelInfoModifiedCB);
      }
    }

    public void resetLevelInfo(FRNMLMLevel lvl) {
      // follow the new level's changes, no longer the old one's
      if (null != _level)
        _level.levelInfoModifiedCB -= new FRNMLMLevel.levelInfoModifiedHandler(_level_levelInfoModifiedCB);
      setLevel(lvl);

      if (null == lvl)
        return;

      lvl.levelInfoModifiedCB += new FRNMLMLevel.levelInfoModifiedHandler(_level_levelInfoModifiedCB);
      // Assigning the base level renumbers this person's whole subtree through the base level
      // setter.
      level = lvl.level;
      percentage = lvl.percentage;
      netPercentage = lvl.netPercentage;
      isGross = lvl.isGross;
    }

    /// <summary>
    /// Only swaps the reference, with no subscription or copying; resetLevelInfo is the call that
    /// makes a person follow a level.
    /// </summary>
    public void setLevel(FRNMLMLevel lvl) {
      _level = lvl;
    }

    /// <summary>
    /// Copies three values but not the level number; each setter raises its own events, so one
    /// level change raises several notifications.
    /// </summary>
    public void _level_levelInfoModifiedCB(object obj, EventArgs e) {
      if (null == _level)
        return;

      percentage = _level.percentage;
      netPercentage = _level.netPercentage;
      isGross = _level.isGross;
    }
    #endregion

    #region Serialization Methods
    private enum version { VERSION_1=1};

    /// <summary>
    /// Explicit reimplementation makes formatters call this instead of the base method, which it
    /// chains to first; cut state, level link, commision, downLine and total are not written and
    /// come back at their defaults.
    /// </summary>
    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext ctxt) {
      base.GetObjectData(info, ctxt);

      // Version 1
      info.AddValue("version", (int)version.VERSION_1);
      info.AddValue("_sales", _sales);
      info.AddValue("_sex", (int)_sex);

      info.AddValue("dob", dob);
      info.AddValue("address1", address1);
      info.AddValue("address2", address2);
      info.AddValue("city", city);
      info.AddValue("state", state);
      info.AddValue("zip", zip);
      info.AddValue("phone", phone);
      info.AddValue("email", email);
      info.AddValue("notes", notes);
    }

    public FRNMLMPerson(SerializationInfo info, StreamingContext cntxt):base(info, cntxt) {
      int ver = 0;
      try {
        // Data without a version key makes GetValue throw, and the catch treats it as version 0.
        ver = (int)info.GetValue("version", typeof(int));
      } catch (Exception) {
        ver = 0;
      }

      // Read for every version, so even version 0 data must carry _sales and _sex.
      _sales = (double)info.GetValue("_sales", typeof(double));
      _sex = (Sex)(int)info.GetValue("_sex", typeof(int));

      // For version 0 the contact fields keep their initializers (dob today, empty strings), since
      // field initializers run in this constructor too.
      if (ver >= (int)version.VERSION_1) {
        dob = (DateTime)info.GetValue("dob", typeof(DateTime));
        address1 = (string)info.GetValue("address1", typeof(string));
        address2 = (string)info.GetValue("address2", typeof(string));
        city = (string)info.GetValue("city", typeof(string));
        state = (string)info.GetValue("state", typeof(string));
        zip = (string)info.GetValue("zip", typeof(string));
        phone = (string)info.GetValue("phone", typeof(string));
        email = (string)info.GetValue("email", typeof(string));
        notes = (string)info.GetValue("notes", typeof(string));
      }
    }
    #endregion

    #region Public Properties
    public double sales {
      get { return _sales; }
      set {
        _sales = Math.Round(value, 2);

        if (null != personInfoModifiedCB)
          personInfoModifiedCB(this, null);
      }
    }

    /// <summary>
    /// Invalid text such as "12a" or "1.2.3" is ignored and sales is unchanged; unlike percentages,
    /// any number of digits is accepted.
    /// </summary>
    public string salesStr {
      set {
        string str = value;
        if (!isValidAmount(str))
          return;

        this.sales = str2double(str);
      }
    }

    // must be double string representation
    private double str2double(string str) {
      // "1234.56" gives 1234 + 56/100; the -1 result is not reached through salesStr, because
      // isValidAmount rejects null and empty text.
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

      return inter + decimalPart / round;
    }

    private bool isValidAmount(string str) {
      if (null == str)
        return false;

      int len = str.Length;
      if (0 >= len)
        return false;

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

    public double commision {
      get { return _commision; }
    }

    public double downLine {
      get { return _downLine; }
    }

    public double total {
      get { return _total; }
    }

    public Sex sex {
      get { return _sex; }
      set {
        // Raises no event, unlike the other setters.
        _sex = value;
      }
    }

    /// <summary>
    /// True only for SEX_FEMALE; setting false stores SEX_MALE, so SEX_NOTDEFINED reads as false
    /// and is never set here.
    /// </summary>
    public bool isFlagged {
      get {
        if (Sex.SEX_FEMALE == sex)
          return true;
        return false;
      }
      set {
        if (value)
          sex = Sex.SEX_FEMALE;
        else
          sex = Sex.SEX_MALE;
      }
    }

    public override float percentage {
      set {
        base.percentage = value;

        if (null != personInfoModifiedCB)
          personInfoModifiedCB(this, null);
      }
    }

    public override string percentageStr {
      set {
        // On success base.percentageStr goes through the overridden percentage setter, so
        // personInfoModifiedCB fires twice; rejected text still fires it once.
        base.percentageStr = value;
        if (null != personInfoModifiedCB)
          personInfoModifiedCB(this, null);
      }
    }

    public override float netPercentage {
      set {
        base.netPercentage = value;

        if (null != personInfoModifiedCB)
          personInfoModifiedCB(this, null);
      }
    }

    public override string netPercentageStr {
      set {
        base.netPercentageStr = value;
        if (null != personInfoModifiedCB)
          personInfoModifiedCB(this, null);
      }
    }

    /// <summary>
    /// Walks every descendant, not just direct children, and each must be an FRNMLMPerson for the
    /// foreach cast. Gross: sales 1000 at percentage 10 adds 100; net: sales 1000, net 40,
    /// percentage 10 adds 1000 × 0.4 × 0.1 = 40. A cut person returns without changing the value or
    /// raising downLineModifiedCB.
    /// </summary>
    public void updateDownLine() {
      if (isCut)
        return;

      ArrayList childList = getAllChildren();
      if (null == childList)
        childList = new ArrayList();

      double val = 0;
      foreach (FRNMLMPerson per in childList) {
        if (per.isCut)
          continue;

        if (per.isGross) {
          if (0 >= per.percentage)
            continue;
          val += per.sales * per.percentage / 100.0;
        } else {
          if (0 >= per.netPercentage || 0 >= per.percentage)
            continue;
          val += per.sales * (per.netPercentage / 100.0) * (per.percentage / 100.0);
        }
      }

      // 1.1 Deal with net margin when update the down line.

      _downLine = Math.Round(val, 2);
      if (null != downLineModifiedCB)
        downLineModifiedCB(this, null);
    }

    // 1.1
    public bool isCut {
      get { return _isCut; }
      set {
        // Each descendant also runs this setter for its own subtree, so deeper nodes get the same
        // value more than once; no event is raised.
        _isCut = value;
        ArrayList childList = getAllChildren();
        if (null == childList)
          return;

        foreach (FRNMLMPerson per in childList)
          per.isCut = value;

      }
    }

    #endregion
  }
}
