/*
 * Draws a checkbox centred in a DataGridView column header and toggles it on click, raising
 * OnCheckBoxClicked with the column index and the new value. The mouse down, move, up and leave
 * handlers keep hover and pressed flags, and each change invalidates the cell so Paint redraws
 * with the matching CheckBoxRenderer state. Paint stores the cell and glyph rectangles. The mouse
 * handlers add the cell origin to the cell-relative mouse position and hit-test it against that
 * glyph rectangle, so no click is recognised until the header has been painted once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace TerCldapi.UI
{
    class DataGridViewCheckBoxHeaderCell : DataGridViewColumnHeaderCell
    {
        /// <summary>
        /// Glyph rectangle in grid coordinates, set only by Paint; it stays empty until the first
        /// paint, so every hit test fails before then.
        /// </summary>
        private Rectangle _checkBoxBounds;
        /// <summary>
        /// Cell origin from the last Paint, added to the cell-relative mouse coordinates before
        /// they are compared with _checkBoxBounds.
        /// </summary>
        private Rectangle _cellBounds;

        /// <summary>
        /// A null value renders the mixed glyph; setting Checked does not invalidate the cell, so
        /// the new state shows on the next repaint.
        /// </summary>
        private bool? _checked = false;

        public event CheckBoxClickedHandler OnCheckBoxClicked;

        /// <summary>
        /// _hovered means the pointer is over the glyph, _clicked that the glyph is drawn pressed,
        /// and _mousePressed that the left button went down on the glyph and has not been released.
        /// </summary>
        private bool _hovered;
        private bool _clicked;
        private bool _mousePressed;

        public bool? Checked
        {
            get => _checked;
            set => _checked = value;
        }

        public bool Hovered => _hovered;

        public bool Clicked => _clicked;

        protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
        {
            // Toggling needs _clicked still set, so a press that was dragged off the glyph, which
            // clears _clicked, does not toggle.
            if (_checkBoxBounds.Contains(e.X + _cellBounds.X, e.Y + _cellBounds.Y) && _clicked)
            {
                //Toogle state
                _checked = !_checked.HasValue || !_checked.Value;
                // A null or false state becomes true and true becomes false, so _checked.Value
                // always has a value here.
                OnCheckBoxClicked?.Invoke(e.ColumnIndex, _checked.Value);
                DataGridView.InvalidateCell(this);
            }
            else
            {
                base.OnMouseClick(e);
            }
        }

        protected override void OnMouseLeave(int rowIndex)
        {
            var changed = false;
            // Only the visual flags are dropped; _mousePressed survives, so returning with the
            // button held shows the glyph pressed again.
            if (_clicked)
            {
                _clicked = false;
                changed = true;
            }
            if (_hovered)
            {
                _hovered = false;
                changed = true;
            }
            if (changed)
            {
                DataGridView.InvalidateCell(this);
            }

            base.OnMouseLeave(rowIndex);
        }

        protected override void OnMouseMove(DataGridViewCellMouseEventArgs e)
        {
            //QUICKFIX:
            //In some very weird cases the mouse up event is not sent
            //Another solution could be marshaling, but this will do
            if (_mousePressed && ((Control.MouseButtons & MouseButtons.Left) == 0))
            {
                _mousePressed = false;
            }

            var changed = false;
            if (_checkBoxBounds.Contains(e.X + _cellBounds.X, e.Y + _cellBounds.Y))
            {
                if (!_hovered)
                {
                    _hovered = true;
                    changed = true;
                }

                // The pressed look follows a press that began on the glyph: press on it, drag off
                // (cleared), drag back (restored).
                if (_clicked != _mousePressed)
                {
                    _clicked = _mousePressed;
                    changed = true;
                }
            }
            else
            {
                if (_hovered)
                {
                    _hovered = false;
                    changed = true;
                }

                if (_clicked)
                {
                    _clicked = false;
                    changed = true;
                }
            }
            if (changed)
            {
                DataGridView.InvalidateCell(this);
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
        {
            if (_checkBoxBounds.Contains(e.X + _cellBounds.X, e.Y + _cellBounds.Y))
            {
                if (!_clicked)
                {
                    _clicked = true;
                    DataGridView.InvalidateCell(this);
                }

                // Remembered so OnMouseMove can restore the pressed look after the pointer leaves
                // and returns.
                _mousePressed = true;
            }

            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(DataGridViewCellMouseEventArgs e)
        {
            if (_clicked)
            {
                _clicked = false;
                DataGridView.InvalidateCell(this);
            }

            // A release anywhere ends press tracking, even off the glyph.
            _mousePressed = false;
            base.OnMouseUp(e);
        }

        /// <summary>
        /// The checked value picks the glyph family, then pressed outranks hover; for example,
        /// _checked true with both flags set gives CheckedPressed.
        /// </summary>
        private CheckBoxState GetCheckBoxRenderState()
        {
            if (_checked == null)
            {
                if (_clicked)
                {
                    return CheckBoxState.MixedPressed;
                }
                if (_hovered)
                {
                    return CheckBoxState.MixedHot;
                }
                return CheckBoxState.MixedNormal;
            }

            if (_checked.Value)
            {
                if (_clicked)
                {
                    return CheckBoxState.CheckedPressed;
                }
                if (_hovered)
                {
                    return CheckBoxState.CheckedHot;
                }
                return CheckBoxState.CheckedNormal;
            }
            else
            {
                if (_clicked)
                {
                    return CheckBoxState.UncheckedPressed;
                }
                if (_hovered)
                {
                    return CheckBoxState.UncheckedHot;
                }
                return CheckBoxState.UncheckedNormal;
            }
        }

        protected override void Paint(Graphics g, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle,
            DataGridViewPaintParts paintParts)
        {
            //Don't paint and image
            //The base will however draw a border
            base.Paint(g, clipBounds, cellBounds, rowIndex, cellState, value, 
                formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts & ~DataGridViewPaintParts.Background);

            var state = GetCheckBoxRenderState();
            // Centring uses the column width and header height rather than cellBounds, with
            // integer division.
            var columnWidth = DataGridView.Columns[ColumnIndex].Width;
            var columnHeaderHeight = DataGridView.ColumnHeadersHeight;

            // Glyph size is queried per state; with cellBounds.X 40, width 100 and glyph width 13,
            // X = 40 + 50 - 6 = 84.
            var s = CheckBoxRenderer.GetGlyphSize(g, state);

            //We don't want to draw on the very edge - this will make it too hard to click
            var point = new Point
            {
                X = cellBounds.X + (columnWidth / 2) - (s.Width / 2),
                Y = cellBounds.Y + (columnHeaderHeight / 2) - (s.Height / 2)
            };

            // The mouse handlers hit-test against these, so after a resize the clickable area
            // moves only when the header is next painted.
            _cellBounds = cellBounds;

            _checkBoxBounds = new Rectangle(point, s);

            CheckBoxRenderer.DrawCheckBox(g, point, state);
        }
    }
}
