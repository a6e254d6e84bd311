/*
 * Stores tracking output as lists of strings, one list per measured field such as position, size,
 * center, area, length, name and path, and lets callers walk each list forward or backward with
 * wraparound. OutputTracking80 is the public entry point and forwards every call to one
 * OutputTrackingLayer, which holds fifteen OutputTrackingLayerLow lists. Each list keeps its
 * strings in the Items of a WinForms ListBox and uses that box's SelectedIndex as its read cursor.
 * Every list has its own cursor, so stepping one field never moves another. Status and error text
 * from a list goes back to the owning OutputTracking80, which passes it to a message window built
 * on a RichTextBox.
 */
using System;
using System.Windows.Forms;

namespace Peldador.TransApplet80.OutputTracking80
{
 
    /// <summary>
    /// Shared storage for the list classes: the ListBox's Items are the stored strings and its
    /// SelectedIndex is the current read position.
    /// </summary>
    class OutputTrackingLayerData
    {   
	    /// <summary>
	    /// The box is only used as a container here: its Items collection and selection state
	    /// matter, and SelectedIndex stays -1 until something selects an entry.
	    /// </summary>
	    internal ListBox sImageName=new ListBox();

        public OutputTrackingLayerData()
        {
        }
    }

    class OutputTrackingLayerLow: OutputTrackingLayerData
    {
        /// <summary>
        /// Receives status text from init; all lists of one layer share the same OutputTracking80.
        /// </summary>
        private OutputTracking80 owner;

        public OutputTrackingLayerLow(OutputTracking80 a1)
        {
            this.owner = a1;
        }

        /// <summary>
        /// Clearing Items also drops the selection, so after new adds the next getNextImageName
        /// starts again from entry 0.
        /// </summary>
        public void clear() { sImageName.Items.Clear();}

        /// <summary>
        /// Moves the cursor to the first entry. An empty list reports a no-data message through the
        /// owner instead, and any exception from setting the index is written there as text rather
        /// than thrown to the caller.
        /// </summary>
        public void init()
        {
            if (getN() == 0) { owner.setText("No output data!\n"); return; }
             
            try { sImageName.SelectedIndex = 0; }
            catch (Exception e1) { owner.setText(e1 + "\n"); }
        }

        /// <summary>
        /// True once this list holds at least one entry.
        /// </summary>
        public Boolean getStatus()
        {   return (getN()>0); }
       
        public void addImageName(String si) { sImageName.Items.Add(si); } // add new image to it at the end
        
        /// <summary>
        /// Resets the cursor to 0 as a side effect, so a following getNextImageName returns the
        /// second entry; an empty list yields an empty string.
        /// </summary>
        public String getFirstImageName()
        {
            if (getN() == 0) return "";
            sImageName.SelectedIndex = 0;
            // SelectedItem is typed as object; the cast relies on every item being a String, as
            // addImageName adds.
            return (String)sImageName.SelectedItem;
        }

        public String getNextImageName()
        {
            if (getN() == 0) return "";
            // With no selection yet, the first call returns entry 0 rather than entry 1.
            if (sImageName.SelectedIndex < 0) return getFirstImageName();            
            // Wraps past the end: with 3 items at index 2, (2+1) % 3 gives 0. Iteration therefore
            // cycles and never signals the end, so callers must count steps with getN.
            sImageName.SelectedIndex = ((sImageName.SelectedIndex)+1) % ((sImageName.Items.Count));            
            return (String)sImageName.SelectedItem;
        }

        public String getPreviousImageName()
        {
            if (getN() == 0) return "";
            // C# remainder keeps the sign of the left operand, so with 3 items index 0 gives (0-1)
            // % 3 = -1, and no selection gives (-1-1) % 3 = -2; both become the last index, 2, on
            // the next line.
            int previous = ((sImageName.SelectedIndex)-1) % ((sImageName.Items.Count));
            if (previous < 0) previous = sImageName.Items.Count - 1;
            sImageName.SelectedIndex = previous;
            return (String)sImageName.SelectedItem;
        }

        /// <summary>
        /// Returns -1 when nothing is selected, for example after clear or before any first, next
        /// or index call.
        /// </summary>
        public int getSelectedIndex() { return(sImageName.SelectedIndex); }

        /// <summary>
        /// Moves the cursor to i and returns that entry; an index outside 0..count-1 selects entry
        /// 0 instead, and later next or previous calls continue from whichever entry was chosen.
        /// </summary>
        public String getImageName(int i)
        {
            if (i >= 0 && i < sImageName.Items.Count) sImageName.SelectedIndex = i;            
            else sImageName.SelectedIndex = 0;
            return ((String)sImageName.SelectedItem);
        }

        public int getN() { return sImageName.Items.Count;}                                                 
    }
    
    /// <summary>
    /// Groups fifteen independent lists, one per output field, and gives each add, first, next and
    /// previous calls that delegate to the matching OutputTrackingLayerLow. Nothing ties the
    /// cursors together: reading one record across fields means stepping every field's cursor the
    /// same number of times.
    /// </summary>
    class OutputTrackingLayer 
    {
	    private OutputTrackingLayerLow weight, wNormalized, hNormalized;
	    private OutputTrackingLayerLow path, name;
	    private OutputTrackingLayerLow left, top;
	    private OutputTrackingLayerLow w, h;
	    private OutputTrackingLayerLow center_x, center_y;
	    private OutputTrackingLayerLow area;
	    private OutputTrackingLayerLow length;
	    private OutputTrackingLayerLow Width;
	    private OutputTrackingLayerLow Height;
	
        /// <summary>
        /// Every list gets the same owner, so all of them report to one message window.
        /// </summary>
        internal OutputTrackingLayer(OutputTracking80 a1)
        {
            path = new OutputTrackingLayerLow(a1);
            name = new OutputTrackingLayerLow(a1);
            weight = new OutputTrackingLayerLow(a1);
            wNormalized = new OutputTrackingLayerLow(a1);
            hNormalized = new OutputTrackingLayerLow(a1);
            left = new OutputTrackingLayerLow(a1);
            top = new OutputTrackingLayerLow(a1);
            w = new OutputTrackingLayerLow(a1);
            h = new OutputTrackingLayerLow(a1);
            center_x = new OutputTrackingLayerLow(a1);
            center_y = new OutputTrackingLayerLow(a1);
            area = new OutputTrackingLayerLow(a1);
            length = new OutputTrackingLayerLow(a1);
            Width = new OutputTrackingLayerLow(a1);
            Height = new OutputTrackingLayerLow(a1);
        }

        /// <summary>
        /// Several names here are lower case (addleft, getFirsttop, addw); the public class maps
        /// its own names onto these one by one.
        /// </summary>
        public void addWNormalized(String si) { wNormalized.addImageName(si); }
        public String getFirstWNormalized() { return wNormalized.getFirstImageName(); }
        public String getNextWNormalized() { return wNormalized.getNextImageName(); }
        public String getPreviousWNormalized() { return wNormalized.getPreviousImageName(); }

        public void addHNormalized(String si) { hNormalized.addImageName(si); }
        public String getFirstHNormalized() { return hNormalized.getFirstImageName(); }
        public String getNextHNormalized() { return hNormalized.getNextImageName(); }
        public String getPreviousHNormalized() { return hNormalized.getPreviousImageName(); }

        public void addPath(String si) { path.addImageName(si); }
        public String getFirstPath() { return path.getFirstImageName(); }
        public String getNextPath() { return path.getNextImageName(); }
        public String getPreviousPath() { return path.getPreviousImageName(); }

        public void addName(String si) { name.addImageName(si); }
        public String getFirstName() { return name.getFirstImageName(); }
        public String getNextName() { return name.getNextImageName(); }
        public String getPreviousName() { return  name.getPreviousImageName(); }

        public void addWeight(String si) { weight.addImageName(si); }
        public String getFirstWeight() { return  weight.getFirstImageName(); }
        public String getNextWeight() { return weight.getNextImageName(); }
        public String getPreviousWeight() { return  weight.getPreviousImageName(); }

        public void addleft(String si) { left.addImageName(si); }
        public String getFirstLeft() { return left.getFirstImageName(); }
        public String getNextLeft() { return left.getNextImageName(); }
        public String getPreviousLeft() { return  left.getPreviousImageName(); }

        public void addtop(String si) { top.addImageName(si); }
        public String getFirsttop() { return top.getFirstImageName(); }
        public String getNexttop() { return top.getNextImageName(); }
        public String getPrevioustop() { return  top.getPreviousImageName(); }

        public void addw(String si) { w.addImageName(si); }
        public String getFirstw() { return  w.getFirstImageName(); }
        public String getNextw() { return w.getNextImageName(); }
        public String getPreviousw() { return  w.getPreviousImageName(); }

        public void addh(String si) { h.addImageName(si); }
        public String getFirsth() { return  h.getFirstImageName(); }
        public String getNexth() { return h.getNextImageName(); }
        public String getPrevioush() { return  h.getPreviousImageName(); }

        public void addcenter_x(String si) { center_x.addImageName(si); }
        public String getFirstcenter_x() { return  center_x.getFirstImageName(); }
        public String getNextcenter_x() { return center_x.getNextImageName(); }
        public String getPreviouscenter_x() { return  center_x.getPreviousImageName(); }

        public void addcenter_y(String si) { center_y.addImageName(si); }
        public String getFirstcenter_y() { return center_y.getFirstImageName(); }
        public String getNextcenter_y() { return center_y.getNextImageName(); }
        public String getPreviouscenter_y() { return center_y.getPreviousImageName(); }

        public void addarea(String si) { area.addImageName(si); }
        public String getFirstarea() { return area.getFirstImageName(); }
        public String getNextarea() { return area.getNextImageName(); }
        public String getPreviousarea() { return area.getPreviousImageName(); }

        public void addlength(String si) { length.addImageName(si); }
        public String getFirstlength() { return  length.getFirstImageName(); }
        public String getNextlength() { return length.getNextImageName(); }
        public String getPreviouslength() { return  length.getPreviousImageName(); }

        public void addWidth(String si) { Width.addImageName(si); }
        public String getFirstWidth() { return Width.getFirstImageName(); }
        public String getNextWidth() { return Width.getNextImageName(); }
        public String getPreviousWidth() { return  Width.getPreviousImageName(); }

        public void addHeight(String si) { Height.addImageName(si); }
        public String getFirstHeight() { return Height.getFirstImageName(); }
        public String getNextHeight() { return Height.getNextImageName(); }
        public String getPreviousHeight() { return Height.getPreviousImageName(); }

        /// <summary>
        /// Takes the center_x count as the record count; fields filled through their own add calls
        /// can hold a different number of entries.
        /// </summary>
        public int getN() { return center_x.getN(); }

        /// <summary>
        /// Empties all fifteen lists and their selections; it returns true in every case.
        /// </summary>
        public Boolean clear()
        {
            path.clear(); name.clear(); weight.clear();
            wNormalized.clear(); hNormalized.clear();
            left.clear(); top.clear(); w.clear(); h.clear();
            center_x.clear(); center_y.clear();
            area.clear();
            length.clear();
            Width.clear(); Height.clear();   
            return true;
        }
    }

    /// <summary>
    /// Public facade over one OutputTrackingLayer: every add and get call is forwarded unchanged,
    /// and it owns the message window that the lists report into.
    /// </summary>
    public class OutputTracking80
    { 
        /// <summary>
        /// Holds all field lists; each list's cursor lives here, so this object carries the
        /// iteration state between calls.
        /// </summary>
        OutputTrackingLayer abmol; 
        Helper80.MessageWindow msg;

        public OutputTracking80(RichTextBox richTextBox1a) 
        {
            // abmol is built before msg is assigned; the layer only stores this reference, so no
            // list can write a message before the constructor finishes.
            abmol=new OutputTrackingLayer(this);
            msg = new Helper80.MessageWindow(richTextBox1a); 
        }

        public OutputTracking80() 
        {
            abmol = new OutputTrackingLayer(this);
            // Without a box from the caller, messages go to a new RichTextBox that only this
            // object holds.
            msg = new Helper80.MessageWindow(new RichTextBox());
        }
      
        /// <summary>
        /// Appends one record's eight values in a fixed order: s1 left, s2 top, s3 w, s4 h, s5
        /// center_x, s6 center_y, s7 area, s8 length. Name, path, weight, the normalized sizes,
        /// Width and Height are untouched and need their own add calls.
        /// </summary>
        public void add(String s1,String s2,String s3, String s4, 
            String s5, String s6, String s7, String s8)
        {
            addLeft(s1); addTop(s2); addW(s3); addH(s4);
            addCenter_x(s5); addCenter_y(s6); addArea(s7); addLength(s8);            
        }
        
        /// <summary>
        /// Each field below follows one pattern: add appends, getFirst resets that field's cursor
        /// to 0, getNext and getPrevious step it with wraparound, and all return an empty string
        /// when that field has no entries.
        /// </summary>
        public void addWNormalized(String si) { abmol.addWNormalized(si); }
        public String getFirstWNormalized() { return abmol.getFirstWNormalized(); }
        public String getNextWNormalized() { return abmol.getNextWNormalized();}
        public String getPreviousWNormalized() { return abmol.getPreviousWNormalized(); }

        public void addHNormalized(String si) { abmol.addHNormalized(si); }
        public String getFirstHNormalized() { return abmol.getFirstHNormalized(); }
        public String getNextHNormalized() { return abmol.getNextHNormalized(); }
        public String getPreviousHNormalized() { return abmol.getPreviousHNormalized(); }

        public void addName(String si) { abmol.addName(si); }
        public String getFirstName() { return abmol.getFirstName(); }
        public String getNextName() { return abmol.getNextName(); }
        public String getPreviousName() { return abmol.getPreviousName(); }

        public void addPath(String si) { abmol.addPath(si); }
        public String getFirstPath() { return abmol.getFirstPath(); }
        public String getNextPath() { return abmol.getNextPath(); }
        public String getPreviousPath() { return abmol.getPreviousPath(); }

        public void addWeight(String si) { abmol.addWeight(si); }
        public String getFirstWeight() { return abmol.getFirstWeight(); }
        public String getNextWeight() { return abmol.getNextWeight(); }
        public String getPreviousWeight() { return abmol.getPreviousWeight(); }

        public void addLeft(String si) { abmol.addleft(si); }
        public String getFirstLeft() { return abmol.getFirstLeft(); }
        public String getNextLeft() { return abmol.getNextLeft(); }
        public String getPreviousLeft() { return abmol.getPreviousLeft(); }

        public void addTop(String si) { abmol.addtop(si); }
        public String getFirstTop() { return abmol.getFirsttop(); }
        public String getNextTop() { return abmol.getNexttop(); }
        public String getPreviousTop() { return abmol.getPrevioustop(); }

        public void addW(String si) { abmol.addw(si); }
        public String getFirstW() { return abmol.getFirstw(); }
        public String getNextW() { return abmol.getNextw(); }
        public String getPreviousW() { return abmol.getPreviousw(); }

        public void addH(String si) { abmol.addh(si); }
        public String getFirstH() { return abmol.getFirsth(); }
        public String getNextH() { return abmol.getNexth(); }
        public String getPreviousH() { return abmol.getPrevioush(); }

        public void addCenter_x(String si) { abmol.addcenter_x(si); }
        public String getFirstCenter_x() { return abmol.getFirstcenter_x(); }
        public String getNextCenter_x() { return abmol.getNextcenter_x(); }
        public String getPreviousCenter_x() { return abmol.getPreviouscenter_x(); }

        public void addCenter_y(String si) { abmol.addcenter_y(si); }
        public String getFirstCenter_y() { return abmol.getFirstcenter_y(); }
        public String getNextCenter_y() { return abmol.getNextcenter_y(); }
        public String getPreviousCenter_y() { return abmol.getPreviouscenter_y(); }

        public void addArea(String si) { abmol.addarea(si); }
        public String getFirstArea() { return abmol.getFirstarea(); }
        public String getNextArea() { return abmol.getNextarea(); }
        public String getPreviousArea() { return abmol.getPreviousarea(); }

        public void addLength(String si) { abmol.addlength(si); }
        public String getFirstLength() { return abmol.getFirstlength(); }
        public String getNextlength() { return abmol.getNextlength(); }
        public String getPreviouslength() { return abmol.getPreviouslength(); }

        public void addWidth(String si) { abmol.addWidth(si); }
        public String getFirstWidth() { return abmol.getFirstWidth(); }
        public String getNextWidth() { return abmol.getNextWidth(); }
        public String getPreviousWidth() { return abmol.getPreviousWidth(); }

        public void addHeight(String si) { abmol.addHeight(si); }
        public String getFirstHeight() { return abmol.getFirstHeight(); }
        public String getNextHeight() { return abmol.getNextHeight(); }
        public String getPreviousHeight() { return abmol.getPreviousHeight(); }

        /// <summary>
        /// Counts center_x entries, which each call to add raises by one.
        /// </summary>
        public int getN() { return abmol.getN();}               

        /// <summary>
        /// Same test as getN() &gt; 0, so it also looks only at center_x.
        /// </summary>
        public Boolean getStatus() { return (abmol.getN() > 0);}

        /// <summary>
        /// Clears every field list at once; the result is the layer's clear result, true in every
        /// case.
        /// </summary>
        public Boolean clear() { return abmol.clear(); }

        internal void appendText(String s) {msg.appendText(s);}
        /// <summary>
        /// OutputTrackingLayerLow.init writes its no-data notice and caught exceptions through this
        /// method.
        /// </summary>
        internal void setText(String s) {msg.setText(s);}
    }
}
