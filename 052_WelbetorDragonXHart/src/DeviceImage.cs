/*
 * Holds a device description as XML-serializable data and copies it in from the Welbetor.Dds.Hart
 * interfaces. DeviceImage is the root, and its arrays collect menus, variables, commands and other
 * items. Each item derives from XmlItemBaseInformation: its Set copies the id, symbol, label, help
 * and validity, and its SetConditional then attaches any conditional expressions fetched from a
 * HartManagedManager. Those expressions become a tree of Conditional, ExpressionPart,
 * ExpressionElement and Operand nodes. A part can point by index to another entry of the same
 * CONDITIONAL list and so nest a further Conditional.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using Welbetor.Dds.Hart;

namespace Welbetor.DragonX.Hart
{
    /// <summary>
    /// Each array carries [XmlElement], so XmlSerializer writes its items as repeated sibling
    /// elements named after the property, with no wrapping element around them.
    /// </summary>
    public class DeviceImage
    {
        [XmlElement]
        public string DocumentId { get; set; }
        [XmlElement]
        public string[] DeviceInfo { get; set; }
        [XmlElement]
        public XmlMenu[] MenuList { get; set; }
        [XmlElement]
        public XmlVariable[] VariableList { get; set; }
        [XmlElement]
        public XmlCommand[] CommandList { get; set; }
        [XmlElement]
        public XmlUnit[] UnitList { get; set; }
        [XmlElement]
        public XmlImage[] ImageList { get; set; }
        [XmlElement]
        public XmlChart[] ChartList { get; set; }
        [XmlElement]
        public XmlSource[] SourceList { get; set; }
        [XmlElement]
        public XmlAxis[] AxisList { get; set; }
        [XmlElement]
        public XmlGraph[] GraphList { get; set; }
        [XmlElement]
        public XmlWaveform[] WaveformList { get; set; }
        [XmlElement]
        public string[] Procedure { get; set; }
    }


    /// <summary>
    /// Pairs one MENU_ITEM with a condition string that is kept as an XML attribute; XmlMenu.Set
    /// fills that string with the literal "true".
    /// </summary>
    public class menu_item
    {
        [XmlAttribute]
        public string condition { get; set; }
        [XmlElement]
        public MENU_ITEM value { get; set; }
    }

    /// <summary>
    /// Wraps a value that may depend on a condition. When condition is null, value is the result;
    /// Command's properties go through ConditionalResolver only when condition is set.
    /// </summary>
    public class ConditionalAttribute<T>
    {
        [XmlElement]
        public Conditional condition = null;
        [XmlElement]
        public Conditional[] conditionList = null;
        [XmlElement]
        public T value;

    }

    /// <summary>
    /// One node of a condition tree, copied from a CONDITIONAL; Parts can reach further Conditional
    /// nodes through ExpressionPart.Under.
    /// </summary>
    public class Conditional
    {

        [XmlAttribute]
        public ExpressionType Type { get; set; }
        [XmlElement]
        public ExpressionElement[] Condition { get; set; }   //式
        [XmlElement]
        public ExpressionPart[] Parts { get; set; }          //論理和式

        /// <summary>
        /// Takes the first entry of the IConditional list as the root. An empty list returns at
        /// once and leaves Type, Condition and Parts at their defaults.
        /// </summary>
        public void Set(IConditional ic)
        {
            if (ic.conditional.Count() <= 0)
            {
                return;
            }
            this.SetConditional(ic.conditional[0], ic.conditional);
        }

        /// <summary>
        /// Uses the given root but still needs the list from ic, because parts resolve their nested
        /// conditionals by index into it. An empty list returns without copying even the given
        /// root.
        /// </summary>
        public void Set(CONDITIONAL conditional, IConditional ic)
        {
            if (ic.conditional.Count() <= 0)
            {
                return;
            }
            this.SetConditional(conditional, ic.conditional);
        }

        /// <summary>
        /// Builds fresh arrays sized to the source's condition and part counts, replacing anything
        /// set before. conditional_list is passed down only so ExpressionPart can look up nested
        /// conditionals.
        /// </summary>
        public void SetConditional(CONDITIONAL conditional, CONDITIONAL[] conditional_list)
        {
            this.Type = (ExpressionType)conditional.type;
            this.Condition = new ExpressionElement[conditional.condition.Count()];
            for (int i = 0; i < conditional.condition.Count(); i++)
            {
                this.Condition[i] = new ExpressionElement();
                this.Condition[i].Set(conditional.condition[i]);
            }
            this.Parts = new ExpressionPart[conditional.part.Count()];
            for (int i = 0; i < conditional.part.Count(); i++)
            {
                this.Parts[i] = new ExpressionPart();
                this.Parts[i].Set(conditional.part[i], conditional_list);
            }
        }
    }

    public class ExpressionPart
    {
        [XmlAttribute]
        public ExpressionPartType Type { get; set; }
        [XmlElement]
        public ExpressionElement[] Condition { get; set; }
        [XmlElement]
        public Conditional Under { get; set; }

        /// <summary>
        /// An under value of -1 means there is no nested conditional, and Under is then left as an
        /// empty Conditional rather than null. Any other value indexes conditional_list, and the
        /// nested node is built recursively from that entry, so a chain of under indices gives a
        /// chain of nested nodes.
        /// </summary>
        public void Set(EXPRESSION_PART expression_element, CONDITIONAL[] conditional_list)
        {
            this.Type = (ExpressionPartType)expression_element.type;
            this.Condition = new ExpressionElement[expression_element.condition.Count()];
            for (int i = 0; i < expression_element.condition.Count(); i++)
            {
                this.Condition[i] = new ExpressionElement();
                this.Condition[i].Set(expression_element.condition[i]);
            }
            this.Under = new Conditional();
            if (expression_element.under != -1)
            {
                this.Under.SetConditional(conditional_list[expression_element.under], conditional_list);
            }
        }
    }

    public class ExpressionElement
    {
        [XmlAttribute]
        public ExpressionElementType Type { get; set; }
        [XmlElement]
        public Operand Operand { get; set; }

        public void Set(EXPRESSION_ELEMENT expression_element)
        {
            this.Type = ((ExpressionElementType)expression_element.type);
            this.Operand = new Operand();
            this.Operand.Set(expression_element.operand);
        }
    }

    public class Operand
    {
        [XmlAttribute]
        public uint Id { get; set; }
        [XmlAttribute]
        public Int32 Int32Const { get; set; }
        [XmlAttribute]
        public double DoubleConst { get; set; }
        [XmlAttribute]
        public string StringConst { get; set; }
        /// <summary>
        /// With no XML attribute, XmlSerializer writes this public array as a nested element in its
        /// default wrapped form rather than as an attribute.
        /// </summary>
        public ENUM_VALUE[] EnumDescs { get; set; }

        public void Set(OPERAND operand)
        {
            this.Id = operand.id;
            this.Int32Const = (Int32)operand.int32const;
            this.DoubleConst = (Double)operand.doubleconst;
            this.StringConst = (String)operand.stringconst;
            // ToArray builds a new array holding the same elements, so EnumDescs does not share
            // the source's list object.
            this.EnumDescs = operand.enumlist.ToArray<ENUM_VALUE>();
        }
    }


    /// <summary>
    ///  ID定義用の型
    /// </summary>
    public class XmlItemBaseInformation
    {
        [XmlElement]
        public uint id { get; set; }
        [XmlElement]
        public string sym_name { get; set; }  //変数の場合プロンプトで取得する。commandも設定必要
        [XmlElement]
        public ConditionalAttribute<string> label { get; set; }  //作成時に追加
        [XmlElement]
        public ConditionalAttribute<string> help { get; set; } //作成時に追加
        [XmlElement]
        public ConditionalAttribute<uint> validity { get; set; } //作成時に追加
        /// <summary>
        /// Has no setter, so XmlSerializer writes it but does not read it back. It is always
        /// MENU here.
        /// </summary>
        [XmlElement]
        public ItemType type
        {
            get
            {
                return ItemType.MENU;
            }
        }

        /// <summary>
        /// Wraps label, help and validity with no condition. SetConditional must run after this,
        /// because it writes into these wrappers and would meet null without them.
        /// </summary>
        public virtual void Set(IItemBaseInformation ibi)
        {
            this.id = ibi.id;
            this.sym_name = ibi.sym_name;
            this.label = new ConditionalAttribute<string>();
            this.label.value = ibi.label;
            this.help = new ConditionalAttribute<string>();
            this.help.value = ibi.help;
            this.validity = new ConditionalAttribute<uint>();
            this.validity.value = ibi.validity;
        }

        /// <summary>
        /// データイメージ作成時に内部的にコンディショナルなラベル類を取得する
        /// </summary>
        /// <param name="hmManager"></param>
        public virtual void SetConditional(HartManagedManager hmManager)
        {
            IConditional ic;
            // The second argument picks which expression is fetched for this id: the results for
            // 2u, 3u and 1u are attached to label, help and validity in that order. A condition is
            // set only when the list is non-empty, so a null condition keeps the plain value in
            // force.
            hmManager.GetExpression(this.id, 2u, out ic);
            if (ic.conditional.Count() > 0)
            {
                this.label.condition = new Conditional();
                this.label.condition.Set(ic);
            }

            hmManager.GetExpression(this.id, 3u, out ic);
            if (ic.conditional.Count() > 0)
            {
                this.help.condition = new Conditional();
                this.help.condition.Set(ic);
            }

            hmManager.GetExpression(this.id, 1u, out ic);
            if (ic.conditional.Count() > 0)
            {
                this.validity.condition = new Conditional();
                this.validity.condition.Set(ic);
            }
        }
    }

    /// <summary>
    /// マニュアルフィールドで必要な内容だけを残したもの。ビットエヌメレーションを除く
    /// </summary>
    public class XmlMenu : XmlItemBaseInformation
    {
        [XmlElement]
        public MASKS masks { get; set; }
        [XmlElement]
        public MenuStyle style { get; set; }
        [XmlElement]
        public string style_string { get; set; }
        [XmlElement]
        public menu_item[] items { get; set; }

        /// <summary>
        /// When ibi is not an IMenu, only the base fields are copied, and masks, style and items
        /// keep their defaults. Each menu item gets the fixed condition "true" here, and nothing
        /// later in this class changes it.
        /// </summary>
        public override void Set(IItemBaseInformation ibi)
        {
            base.Set(ibi);
            IMenu m = ibi as IMenu;
            if (null == m)
            {
                return;
            }
            this.masks = m.masks;
            this.style = m.style;
            this.style_string = m.style_string;

            this.items = new menu_item[m.items.Length];
            for (int i = 0; i < m.items.Length; i++)
            {
                this.items[i] = new menu_item();
                this.items[i].condition = "true";
                this.items[i].value = m.items[i];
            }
        }

        /// <summary>
        /// Adds nothing beyond the base, so only label, help and validity receive conditionals, and
        /// menu items keep the condition written by Set.
        /// </summary>
        public override void SetConditional(HartManagedManager hmManager)
        {
            base.SetConditional(hmManager);
        }
    }

}
