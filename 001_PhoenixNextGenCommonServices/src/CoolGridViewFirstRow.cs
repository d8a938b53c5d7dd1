/*
 * Renders a GridView row that writes an HTML colgroup before its own markup, with one col per
 * visible field, so the table's column widths are fixed. Each width comes from the field's
 * HeaderStyle.Width, or from DefaultColumnWidth (100px unless set) when that width is empty or a
 * percentage, and TotalWidth adds up the same widths.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace PhoenixNextGen.CommonServices
{
    public class CoolGridViewFirstRow : GridViewRow
    {
        Unit _DefaultColumnWidth = Unit.Parse("100px");

        public CoolGridViewFirstRow(int rowIndex, int dataItemIndex, DataControlRowType rowType, DataControlRowState rowState)
              : base(rowIndex, dataItemIndex, rowType, rowState)
        {
        }

        internal Unit DefaultColumnWidth
        {
            get
            {
                return _DefaultColumnWidth;
            }
            set
            {
                // Empty and percentage values are ignored, so the default is always an absolute
                // unit that TotalWidth can sum.
                if ((value != Unit.Empty) && (value.Type != UnitType.Percentage))
                    _DefaultColumnWidth = value;
            }
        }


        protected override void Render(HtmlTextWriter writer)
        {
            RenderColGroup(writer);
            base.Render(writer);
        }

        private Unit GetCorrectedCellWidth(DataControlFieldCell cell)
        {

            if (cell.ContainingField.HeaderStyle.Width == Unit.Empty || cell.ContainingField.HeaderStyle.Width.Type == UnitType.Percentage)
            {
                return DefaultColumnWidth;
            }
            else
            {
                return cell.ContainingField.HeaderStyle.Width;
            }
        }

        internal void RenderColGroup(HtmlTextWriter writer)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Colgroup);
            // Every cell must be a DataControlFieldCell, or the foreach cast throws
            // InvalidCastException; hidden fields get no col.
            foreach (DataControlFieldCell cell in Cells)
            {

                if (cell.ContainingField.Visible)
                {

                    writer.AddAttribute(HtmlTextWriterAttribute.Width, GetCorrectedCellWidth(cell).ToString());

                    writer.RenderBeginTag(HtmlTextWriterTag.Col);
                    writer.RenderEndTag();

                }
            }

            writer.RenderEndTag();
        }

        internal Unit TotalWidth
        {
            get
            {
                double totalwidth = 0;
                foreach (DataControlFieldCell cell in Cells)
                    if (cell.ContainingField.Visible)
                        totalwidth += GetCorrectedCellWidth(cell).Value;

                // Only the numbers are added, and the result takes the default's unit: a visible
                // 150px field plus an unset one gives 250px, and an em width would be counted in
                // the default's unit.
                return new Unit(totalwidth, DefaultColumnWidth.Type);
            }
        }
    }
}
