/*
 * Wraps an IntervalUnitEnum value for GUI lists. UnitShort gives the short label from
 * DataMain.GetUnitShort, and UnitInternal gives the enum member name: for example, Hours gives
 * "Std" and "Hours".
 */
namespace WorkflowData
{
    public class Unit
    {
        public IntervalUnitEnum UnitEnum { get; set; }
        public string UnitShort {
            get
            {
                return DataMain.GetUnitShort(this.UnitEnum);
            }
        }
        public string UnitInternal
        {
            get
            {
                return this.UnitEnum.ToString();
            }
        }

        public Unit(IntervalUnitEnum UnitEnum)
        {
            this.UnitEnum = UnitEnum;
        }

    }
}
