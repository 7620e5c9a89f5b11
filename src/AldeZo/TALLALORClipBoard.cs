/*
 * Holds the objects of one copy operation in an ArrayList until a paste reads them; init empties
 * it, add appends, and getValue hands out the live list rather than a copy.
 */
using System;
using System.Collections;

namespace AldeZo {
  // Used for copy and paste
  public class TALLALORClipBoard {
    #region Private Members

    private ArrayList _objList = new ArrayList();


    #endregion

    #region Public Members

    public TALLALORClipBoard() {
    }

    public void init() {
      _objList.RemoveRange(0, _objList.Count);
    }

    public void add(object obj) {
      _objList.Add(obj);
    }

    public bool isEmpty {
      get {
        if (_objList.Count > 0)
          return false;
        return true;
      }
    }

    public ArrayList getValue() {
      return _objList;
    }
    #endregion

  }
}
