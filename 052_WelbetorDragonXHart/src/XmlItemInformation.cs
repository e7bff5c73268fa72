/*
 * Builds XML-serializable mirrors of item information. XmlVariable, XmlCommand and XmlUnit each
 * copy fields from the matching item interface in Set. XmlVariable also wraps attributes in
 * ConditionalAttribute values whose conditions are filled in later. Set must run before
 * SetConditional, because SetConditional writes into attribute objects that Set creates, including
 * misc's scale and unit. SetCommand fills use_command, optionally filtered, from the manager's
 * command list for the variable's id.
 */
namespace Welbetor.DragonX.Hart
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;
    using Welbetor.Dds.Hart;

    public class XmlVariable : XmlItemBaseInformation
    {
        [XmlElement()]
        public ConditionalAttribute<Classes> class_attr;
        [XmlElement()]
        public ConditionalAttribute<Handling> handling;
        [XmlElement()]
        public TYPE_SIZE type_size;
        [XmlElement()]
        public ConditionalAttribute<string> display;
        [XmlElement()]
        public ConditionalAttribute<string> edit;
        [XmlElement()]
        public ConditionalAttribute<ENUM_VALUE[]> enums;
        [XmlElement()]
        public uint index_item_array;
        [XmlElement()]
        public uint resp_codes;
        [XmlElement()]
        public VAR_ACTIONS actions;
        [XmlElement()]
        public var_misc misc;
        [XmlElement()]
        public Conditional DefaultValue;
        [XmlElement()]
        public COMMAND[] use_command;

        [XmlElement()]
        public MASKS masks { get; set; }

        /// <summary>
        /// For an item that is not an IVariable this returns after the base copy, leaving the
        /// attribute objects unset, so a later SetConditional has nothing to write into.
        /// </summary>
        public override void Set(Welbetor.Dds.Hart.IItemBaseInformation ibi)
        {
            base.Set(ibi);

            IVariable var = ibi as IVariable;
            if (var == null) return;

            masks = var.masks;
            class_attr = new ConditionalAttribute<Classes>();
            class_attr.value = var.class_attr;

            handling = new ConditionalAttribute<Handling>();
            handling.value = var.handling;

            type_size = var.type_size;

            display = new ConditionalAttribute<string>();
            display.value = var.display;

            edit = new ConditionalAttribute<string>();
            edit.value = var.edit;

            // DefaultValue starts as an empty Conditional and is replaced with the stored
            // expression by SetConditional.
            DefaultValue = new Conditional();

			enums = new ConditionalAttribute<ENUM_VALUE[]>();
			// ToArray copies the enum values into a new array.
			enums.value = var.enums.ToArray<ENUM_VALUE>();

            index_item_array = var.index_item_array;
            resp_codes = var.resp_codes;
            actions = var.actions;

            misc = new var_misc();
            // var_misc.Set also creates the scale and unit attributes that SetConditional later
            // fills.
            misc.Set(var.misc);
        }

        public void SetCommand(HartManagedManager hmManager)
        {
            // An always-true filter keeps every command the manager lists for this id.
            SetCommand(hmManager, (cmd) => { return true; });
        }
        public void SetCommand(HartManagedManager hmManager, Func<COMMAND, bool> exp)
        {
            ICommandOfVariable CmdOfVar;
            hmManager.GetCommandOfVariable(id, out CmdOfVar);
            // Where keeps the passing commands in the manager's order.
            this.use_command = CmdOfVar.commands.Where(exp).ToArray();
        }

        public override void SetConditional(HartManagedManager hmManager)
        {
            base.SetConditional(hmManager);

            IConditional conditional;
            // Each expression is fetched by a numeric selector, labelled in the trailing comment,
            // and wrapped in a fresh Conditional; one out variable is reused for every fetch.
            hmManager.GetExpression(this.id, 5, out conditional);//Class
            this.class_attr.condition = new Conditional();
            this.class_attr.condition.Set(conditional);

            hmManager.GetExpression(this.id, 6, out conditional);//Handling
            this.handling.condition = new Conditional();
            this.handling.condition.Set(conditional);

            hmManager.GetExpression(this.id, 10, out conditional);//Display
            this.display.condition = new Conditional();
            this.display.condition.Set(conditional);

            hmManager.GetExpression(this.id, 11, out conditional);//Edit
            this.edit.condition = new Conditional();
            this.edit.condition.Set(conditional);

            hmManager.GetExpression(this.id, 9, out conditional);//Scale
            this.misc.scale.condition = new Conditional();
            this.misc.scale.condition.Set(conditional);

            hmManager.GetExpression(this.id, 7, out conditional);//Unit
            this.misc.unit.condition = new Conditional();
            this.misc.unit.condition.Set(conditional);

            hmManager.GetExpression(this.id, 8, out conditional);//Default
            this.DefaultValue = new Conditional();
            this.DefaultValue.Set(conditional);

            // A conditional whose first part has under -1 is skipped; each kept one is set
            // together with its parent expression.
            hmManager.GetExpression(this.id, 16, out conditional);//Enum
            List<Conditional> list = new List<Conditional>();
            for (int i = 0; i < conditional.conditional.Count(); i++)
            {
			    if(conditional.conditional[i].part[0].under != -1)
                {
                    Conditional temp = new Conditional();
                    temp.Set(conditional.conditional[i], conditional);
                    list.Add(temp);
                }

            }
            // The filtered list replaces any earlier conditionList.
            this.enums.conditionList = list.ToArray();
        }


    }

    public class var_misc
    {
        public double[] max_val { get; set; }
        public double[] min_val { get; set; }
        public uint read_time_out { get; set; }
        public ConditionalAttribute<double> scale { get; set; }
        public ConditionalAttribute<string> unit { get; set; }
        public uint valid { get; set; }
        public uint write_mode { get; set; }
        public uint write_time_out { get; set; }

        /// <summary>
        /// Scalar fields are copied as they are; scale and unit get only their value here, and
        /// their conditions are assigned by XmlVariable.SetConditional.
        /// </summary>
        public void Set(VAR_MISC misc)
        {
            this.max_val = misc.max_val;
            this.min_val = misc.min_val;
            this.read_time_out = misc.read_time_out;
            
            this.scale = new ConditionalAttribute<double>();
            this.scale.value = misc.scale;

            this.unit = new ConditionalAttribute<string>();
            this.unit.value = misc.unit;
            
            this.valid = misc.valid;
            this.write_mode = misc.write_mode;
            this.write_time_out = misc.write_time_out;
        }
    }

    public class XmlCommand : XmlItemBaseInformation
    {
        [XmlElement]
        public uint command;
        [XmlElement]
        public CommandType c_type;
        [XmlElement]
        public TRANSACTION[] transactions;

        /// <summary>
        /// A non-command item returns after the base copy, leaving command, c_type and transactions
        /// unset.
        /// </summary>
        public override void Set(Welbetor.Dds.Hart.IItemBaseInformation ibi)
        {
            base.Set(ibi);

            ICommand cmd = ibi as ICommand;
            if (cmd == null) return;

            this.command = cmd.command;
            this.c_type = cmd.c_type;

            this.transactions = cmd.transactions;
        }

        /// <summary>
        /// Adds nothing beyond the base conditional setup.
        /// </summary>
        public override void SetConditional(HartManagedManager hmManager)
        {
            base.SetConditional(hmManager);
        }
    }

    public class XmlUnit : XmlItemBaseInformation
    {
        [XmlElement()]
        public uint var;
        [XmlElement()]
        public uint[] var_units;

        public override void Set(Welbetor.Dds.Hart.IItemBaseInformation ibi)
        {
            base.Set(ibi);

            IUnit unt = ibi as IUnit;
            if (unt == null) return;

            this.var = unt.var;
            // ToArray copies the unit list into a new array.
            this.var_units = unt.var_units.ToArray();
        }

        public override void SetConditional(HartManagedManager hmManager)
        {
            base.SetConditional(hmManager);
        }

    }
}
