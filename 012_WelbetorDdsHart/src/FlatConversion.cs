using System;
using System.Runtime.InteropServices;
using YDDSHLib;

namespace Welbetor.Dds.Hart
{
    /// <summary>
    /// Conversions of the flat records of the DD service into managed values. A record keeps a
    /// pointer as an int; a null pointer gives a null string or a null array.
    /// </summary>
    internal partial class Utility
    {
        /// <summary>
        /// Converts length characters at pChar into a string, ending at a NUL if one comes first.
        /// </summary>
        public static unsafe string ConvertCharToSystemString(int pChar, ushort length)
        {
            if (pChar == 0)
            {
                return null;
            }
            string str = Marshal.PtrToStringAnsi((IntPtr)pChar, length);
            int end = str.IndexOf('\0');
            return end < 0 ? str : str.Substring(0, end);
        }

        public static string ConvertString(YDDSH_STRING str)
        {
            return ConvertCharToSystemString(str.str, str.len);
        }

        public static MASKS ConvertMasks(uint attr_avail)
        {
            MASKS masks = new MASKS();
            masks.attr_avail = attr_avail;
            return masks;
        }

        public static unsafe uint[] ConvertUIntList(YDDSH_LIST list)
        {
            if (list.list == 0)
            {
                return null;
            }
            uint[] ret = new uint[list.count];
            for (int i = 0; i < list.count; i++)
            {
                ret[i] = ((uint*)list.list)[i];
            }
            return ret;
        }

        public static unsafe double[] ConvertDoubleList(YDDSH_LIST list)
        {
            if (list.list == 0)
            {
                return null;
            }
            double[] ret = new double[list.count];
            for (int i = 0; i < list.count; i++)
            {
                ret[i] = ((double*)list.list)[i];
            }
            return ret;
        }

        public static unsafe ENUM_VALUE[] ConvertEnumList(YDDSH_LIST list)
        {
            if (list.list == 0)
            {
                return new ENUM_VALUE[0];
            }
            ENUM_VALUE[] ret = new ENUM_VALUE[list.count];
            for (int i = 0; i < list.count; i++)
            {
                YDDSH_ENUM_VALUE* p = (YDDSH_ENUM_VALUE*)list.list + i;
                ret[i] = new ENUM_VALUE();
                ret[i].desc = ConvertString(p->desc);
                ret[i].help = ConvertString(p->help);
                ret[i].value = p->value;
            }
            return ret;
        }

        public static unsafe MEMBER[] ConvertMemberList(YDDSH_LIST list)
        {
            if (list.list == 0)
            {
                return null;
            }
            MEMBER[] ret = new MEMBER[list.count];
            for (int i = 0; i < list.count; i++)
            {
                YDDSH_MEMBER* p = (YDDSH_MEMBER*)list.list + i;
                ret[i] = new MEMBER();
                ret[i].evaled = p->evaled;
                ret[i].name = p->name;
                ret[i].@ref = new DESC_REF();
                ret[i].@ref.id = p->@ref.id;
                ret[i].@ref.type = (ItemType)p->@ref.type;
                ret[i].desc = ConvertString(p->desc);
                ret[i].help = ConvertString(p->help);
            }
            return ret;
        }

        public static unsafe DATA_ITEM[] ConvertDataItemList(YDDSH_LIST list)
        {
            if (list.list == 0)
            {
                return null;
            }
            DATA_ITEM[] ret = new DATA_ITEM[list.count];
            for (int i = 0; i < list.count; i++)
            {
                YDDSH_DATA_ITEM* p = (YDDSH_DATA_ITEM*)list.list + i;
                ret[i] = new DATA_ITEM();
                ret[i].data = p->data;
                ret[i].type = (DataItemType)p->type;
                ret[i].flags = p->flags;
                ret[i].width = p->width;
            }
            return ret;
        }

        public static unsafe OP_REF_ITEM[] ConvertOpRefList(YDDSH_LIST list)
        {
            if (list.list == 0)
            {
                return null;
            }
            OP_REF_ITEM[] ret = new OP_REF_ITEM[list.count];
            for (int i = 0; i < list.count; i++)
            {
                YDDSH_OP_REF* p = (YDDSH_OP_REF*)list.list + i;
                ret[i] = new OP_REF_ITEM();
                ret[i].op_id = p->op_id;
                ret[i].op_subindex = p->op_subindex;
            }
            return ret;
        }

        public static unsafe EXPRESSION_ELEMENT[] ConvertExpressionList(YDDSH_LIST list)
        {
            if (list.list == 0)
            {
                return null;
            }
            EXPRESSION_ELEMENT[] ret = new EXPRESSION_ELEMENT[list.count];
            for (int i = 0; i < list.count; i++)
            {
                YDDSH_EXPRESSION_ELEMENT* p = (YDDSH_EXPRESSION_ELEMENT*)list.list + i;
                ret[i] = new EXPRESSION_ELEMENT();
                ret[i].type = p->type;
                ret[i].operand = new OPERAND();
                ret[i].operand.id = p->operand.id;
                ret[i].operand.int32const = p->operand.int32const;
                ret[i].operand.doubleconst = p->operand.doubleconst;
                ret[i].operand.stringconst = ConvertString(p->operand.stringconst);
                ret[i].operand.enumlist = ConvertEnumList(p->operand.enumlist);
            }
            return ret;
        }
    }

    public partial class Variable
    {
        /// <summary>
        /// Copies a flat YDDSH_VARIABLE record. A null pointer leaves every field at its default.
        /// </summary>
        public unsafe void SetFlat(__MIDL___MIDL_itf_yddsH_0001_0064_0013* pFlat)
        {
            if (pFlat == null)
            {
                return;
            }
            id = pFlat->id;
            sym_name = Utility.ConvertString(pFlat->sym_name);
            label = Utility.ConvertString(pFlat->label);
            help = Utility.ConvertString(pFlat->help);
            validity = pFlat->validity;
            masks = Utility.ConvertMasks(pFlat->masks);
            class_attr = (Classes)pFlat->class_attr;
            handling = (Handling)pFlat->handling;
            type_size = new TYPE_SIZE();
            type_size.type = pFlat->type;
            type_size.size = pFlat->size;
            display = Utility.ConvertString(pFlat->display);
            edit = Utility.ConvertString(pFlat->edit);
            enums = Utility.ConvertEnumList(pFlat->enums);
            index_item_array = pFlat->index_item_array;
            resp_codes = pFlat->resp_codes;
            actions = new VAR_ACTIONS();
            actions.pre_edit_act = Utility.ConvertUIntList(pFlat->pre_edit_act);
            actions.post_edit_act = Utility.ConvertUIntList(pFlat->post_edit_act);
            actions.pre_read_act = Utility.ConvertUIntList(pFlat->pre_read_act);
            actions.post_read_act = Utility.ConvertUIntList(pFlat->post_read_act);
            actions.pre_write_act = Utility.ConvertUIntList(pFlat->pre_write_act);
            actions.post_write_act = Utility.ConvertUIntList(pFlat->post_write_act);
            actions.refresh_act = Utility.ConvertUIntList(pFlat->refresh_act);
            misc = new VAR_MISC();
            misc.unit = Utility.ConvertString(pFlat->unit);
            misc.read_time_out = pFlat->read_time_out;
            misc.write_time_out = pFlat->write_time_out;
            misc.min_val = Utility.ConvertDoubleList(pFlat->min_val);
            misc.max_val = Utility.ConvertDoubleList(pFlat->max_val);
            misc.scale = pFlat->scale;
            misc.valid = pFlat->valid;
            misc.write_mode = pFlat->write_mode;
        }
    }

    public partial class Menu
    {
        public unsafe void SetFlat(__MIDL___MIDL_itf_yddsH_0001_0064_0018* pFlat)
        {
            if (pFlat == null)
            {
                return;
            }
            id = pFlat->id;
            sym_name = Utility.ConvertString(pFlat->sym_name);
            label = Utility.ConvertString(pFlat->label);
            help = Utility.ConvertString(pFlat->help);
            validity = pFlat->validity;
            masks = Utility.ConvertMasks(pFlat->masks);
            style = (MenuStyle)pFlat->style;
            style_string = Utility.ConvertString(pFlat->style_string);
            if (pFlat->items.list == 0)
            {
                return;
            }
            items = new MENU_ITEM[pFlat->items.count];
            for (int i = 0; i < items.Length; i++)
            {
                YDDSH_MENU_ITEM* p = (YDDSH_MENU_ITEM*)pFlat->items.list + i;
                items[i] = new MENU_ITEM();
                items[i].qual = (QualifierType)p->qual;
                items[i].user_string = Utility.ConvertString(p->user_string);
                items[i].id = p->id;
                items[i].subindex = p->subindex;
                items[i].type = (ItemType)p->type;
            }
        }
    }

    public partial class EditDisplay
    {
        public unsafe void SetFlat(__MIDL___MIDL_itf_yddsH_0001_0064_0044* pFlat)
        {
            if (pFlat == null)
            {
                return;
            }
            id = pFlat->id;
            sym_name = Utility.ConvertString(pFlat->sym_name);
            label = Utility.ConvertString(pFlat->label);
            help = Utility.ConvertString(pFlat->help);
            validity = pFlat->validity;
            masks = Utility.ConvertMasks(pFlat->masks);
            pre_edit_act = Utility.ConvertUIntList(pFlat->pre_edit_act);
            post_edit_act = Utility.ConvertUIntList(pFlat->post_edit_act);
            disp_items = Utility.ConvertUIntList(pFlat->disp_items);
            edit_items = Utility.ConvertUIntList(pFlat->edit_items);
        }
    }

    public partial class Unit
    {
        public unsafe void SetFlat(__MIDL___MIDL_itf_yddsH_0001_0064_0050* pFlat)
        {
            if (pFlat == null)
            {
                return;
            }
            id = pFlat->id;
            sym_name = Utility.ConvertString(pFlat->sym_name);
            label = Utility.ConvertString(pFlat->label);
            help = Utility.ConvertString(pFlat->help);
            validity = pFlat->validity;
            var = pFlat->var;
            var_units = Utility.ConvertUIntList(pFlat->var_units);
        }
    }

    public partial class Conditional
    {
        /// <summary>
        /// Copies the conditional list of one attribute. A null pointer (an attribute with no
        /// conditional) gives an empty list.
        /// </summary>
        public unsafe void SetStruct(__MIDL___MIDL_itf_yddsH_0001_0064_0067* pStruct)
        {
            if (pStruct == null || pStruct->conditional.list == 0)
            {
                conditional = new CONDITIONAL[0];
                return;
            }
            conditional = new CONDITIONAL[pStruct->conditional.count];
            for (int i = 0; i < conditional.Length; i++)
            {
                YDDSH_CONDITIONAL* p = (YDDSH_CONDITIONAL*)pStruct->conditional.list + i;
                conditional[i] = new CONDITIONAL();
                conditional[i].type = p->type;
                conditional[i].condition = Utility.ConvertExpressionList(p->condition);
                conditional[i].part = new EXPRESSION_PART[p->part.list == 0 ? 0 : p->part.count];
                for (int j = 0; j < conditional[i].part.Length; j++)
                {
                    YDDSH_EXPRESSION_PART* q = (YDDSH_EXPRESSION_PART*)p->part.list + j;
                    conditional[i].part[j] = new EXPRESSION_PART();
                    conditional[i].part[j].type = q->type;
                    conditional[i].part[j].condition = Utility.ConvertExpressionList(q->condition);
                    conditional[i].part[j].under = q->under;
                }
            }
        }
    }

    public partial class Image
    {
        public unsafe void SetFlat(__MIDL___MIDL_itf_yddsH_0001_0066_0021* pFlat)
        {
            if (pFlat == null)
            {
                return;
            }
            id = pFlat->id;
            sym_name = Utility.ConvertString(pFlat->sym_name);
            label = Utility.ConvertString(pFlat->label);
            help = Utility.ConvertString(pFlat->help);
            validity = pFlat->validity;
            masks = Utility.ConvertMasks(pFlat->masks);
            path = Utility.ConvertString(pFlat->path);
            link = new DESC_REF();
            link.id = pFlat->link.id;
            link.type = (ItemType)pFlat->link.type;
            entry = new BINARY_IMAGE();
            entry.length = pFlat->entry.length;
            if (pFlat->entry.data != 0)
            {
                entry.data = new byte[pFlat->entry.length];
                Marshal.Copy((IntPtr)pFlat->entry.data, entry.data, 0, entry.data.Length);
            }
        }
    }

    public partial class Chart
    {
        public unsafe void SetFlat(__MIDL___MIDL_itf_yddsH_0001_0066_0024* pFlat)
        {
            if (pFlat == null)
            {
                return;
            }
            id = pFlat->id;
            sym_name = Utility.ConvertString(pFlat->sym_name);
            label = Utility.ConvertString(pFlat->label);
            help = Utility.ConvertString(pFlat->help);
            validity = pFlat->validity;
            masks = Utility.ConvertMasks(pFlat->masks);
            members = Utility.ConvertMemberList(pFlat->members);
            height = pFlat->height;
            width = pFlat->width;
            cycle_time = pFlat->cycle_time;
            length = pFlat->length;
            chart_type = (ChartType)pFlat->chart_type;
        }
    }

    public partial class Graph
    {
        public unsafe void SetFlat(__MIDL___MIDL_itf_yddsH_0001_0066_0025* pFlat)
        {
            if (pFlat == null)
            {
                return;
            }
            id = pFlat->id;
            sym_name = Utility.ConvertString(pFlat->sym_name);
            label = Utility.ConvertString(pFlat->label);
            help = Utility.ConvertString(pFlat->help);
            validity = pFlat->validity;
            masks = Utility.ConvertMasks(pFlat->masks);
            members = Utility.ConvertMemberList(pFlat->members);
            height = pFlat->height;
            width = pFlat->width;
            x_axis = pFlat->x_axis;
            cycle_time = pFlat->cycle_time;
        }
    }

    public partial class GridData
    {
        public unsafe void SetFlat(__MIDL___MIDL_itf_yddsH_0001_0066_0032* pFlat)
        {
            if (pFlat == null)
            {
                return;
            }
            id = pFlat->id;
            sym_name = Utility.ConvertString(pFlat->sym_name);
            label = Utility.ConvertString(pFlat->label);
            help = Utility.ConvertString(pFlat->help);
            validity = pFlat->validity;
            masks = Utility.ConvertMasks(pFlat->masks);
            height = pFlat->height;
            width = pFlat->width;
            orient = pFlat->orient;
            handling = (Handling)pFlat->handling;
            if (pFlat->vectors.list == 0)
            {
                return;
            }
            vectors = new H_VECTOR[pFlat->vectors.count];
            for (int i = 0; i < vectors.Length; i++)
            {
                YDDSH_LIST* v = (YDDSH_LIST*)pFlat->vectors.list + i;
                vectors[i] = new H_VECTOR();
                vectors[i].count = v->count;
                vectors[i].limit = v->limit;
                vectors[i].list = new H_VECTOR_ITEM[v->list == 0 ? 0 : v->count];
                for (int j = 0; j < vectors[i].list.Length; j++)
                {
                    YDDSH_VECTOR_ITEM* p = (YDDSH_VECTOR_ITEM*)v->list + j;
                    H_VECTOR_ITEM item = new H_VECTOR_ITEM();
                    item.type = p->type;
                    item.vector = new H_VECTOR_UNION();
                    item.vector.type = p->vector.type;
                    item.vector.iconst = p->vector.iconst;
                    item.vector.fconst = p->vector.fconst;
                    item.vector.str = Utility.ConvertString(p->vector.str);
                    if (p->vector.@ref != 0)
                    {
                        YDDSH_H_OP_REF_TRAIL* r = (YDDSH_H_OP_REF_TRAIL*)p->vector.@ref;
                        item.vector.@ref = new H_OP_REF_TRAIL();
                        item.vector.@ref.op_id = r->op_id;
                        item.vector.@ref.op_subindex = r->op_subindex;
                        item.vector.@ref.op_type = r->op_type;
                        item.vector.@ref.op_block_id = r->op_block_id;
                        item.vector.@ref.op_block_instance = r->op_block_instance;
                        item.vector.@ref.desc_id = r->desc_id;
                        item.vector.@ref.desc_type = r->desc_type;
                        item.vector.@ref.bit_mask = r->bit_mask;
                        item.vector.@ref.trail_count = r->trail_count;
                        item.vector.@ref.trail_limit = r->trail_limit;
                        if (r->trail != 0)
                        {
                            YDDSH_RESOLVE_INFO* t = (YDDSH_RESOLVE_INFO*)r->trail;
                            item.vector.@ref.trail = new H_RESOLVE_INFO();
                            item.vector.@ref.trail.type = t->type;
                            item.vector.@ref.trail.id = t->id;
                            item.vector.@ref.trail.element = t->element;
                        }
                    }
                    vectors[i].list[j] = item;
                }
            }
        }
    }

    public partial class Source
    {
        public unsafe void SetFlat(__MIDL___MIDL_itf_yddsH_0001_0066_0036* pFlat)
        {
            if (pFlat == null)
            {
                return;
            }
            id = pFlat->id;
            sym_name = Utility.ConvertString(pFlat->sym_name);
            label = Utility.ConvertString(pFlat->label);
            help = Utility.ConvertString(pFlat->help);
            validity = pFlat->validity;
            masks = Utility.ConvertMasks(pFlat->masks);
            emphasis = pFlat->emphasis;
            y_axis = pFlat->y_axis;
            line_type = pFlat->line_type;
            line_color = pFlat->line_color;
            init_actions = Utility.ConvertUIntList(pFlat->init_actions);
            refresh_actions = Utility.ConvertUIntList(pFlat->refresh_actions);
            exit_actions = Utility.ConvertUIntList(pFlat->exit_actions);
            if (pFlat->members.list == 0)
            {
                return;
            }
            members = new OP_MEMBER[pFlat->members.count];
            for (int i = 0; i < members.Length; i++)
            {
                YDDSH_OP_MEMBER* p = (YDDSH_OP_MEMBER*)pFlat->members.list + i;
                members[i] = new OP_MEMBER();
                members[i].evaled = p->evaled;
                members[i].name = p->name;
                members[i].desc = Utility.ConvertString(p->desc);
                members[i].help = Utility.ConvertString(p->help);
                members[i].@ref = new OP_REF_TRAIL();
                members[i].@ref.op_id = p->@ref.op_id;
                members[i].@ref.op_subindex = p->@ref.op_subindex;
                members[i].@ref.op_type = (ItemType)p->@ref.op_type;
                members[i].@ref.op_block_id = p->@ref.op_block_id;
                members[i].@ref.op_block_instance = p->@ref.op_block_instance;
                members[i].@ref.desc_id = p->@ref.desc_id;
                members[i].@ref.desc_type = (ItemType)p->@ref.desc_type;
                members[i].@ref.bit_mask = p->@ref.bit_mask;
                members[i].@ref.trail_count = p->@ref.trail_count;
                members[i].@ref.trail_limit = p->@ref.trail_limit;
            }
        }
    }

    public partial class Waveform
    {
        public unsafe void SetFlat(__MIDL___MIDL_itf_yddsH_0001_0066_0041* pFlat)
        {
            if (pFlat == null)
            {
                return;
            }
            id = pFlat->id;
            sym_name = Utility.ConvertString(pFlat->sym_name);
            label = Utility.ConvertString(pFlat->label);
            help = Utility.ConvertString(pFlat->help);
            validity = pFlat->validity;
            masks = Utility.ConvertMasks(pFlat->masks);
            members = Utility.ConvertMemberList(pFlat->members);
            emphasis = pFlat->emphasis;
            line_type = pFlat->line_type;
            handling = (Handling)pFlat->handling;
            init_actions = Utility.ConvertUIntList(pFlat->init_actions);
            refresh_actions = Utility.ConvertUIntList(pFlat->refresh_actions);
            exit_actions = Utility.ConvertUIntList(pFlat->exit_actions);
            waveform_type = pFlat->waveform_type;
            x_initial = pFlat->x_initial;
            x_increment = pFlat->x_increment;
            number_of_points = pFlat->number_of_points;
            x_values = Utility.ConvertDataItemList(pFlat->x_values);
            y_values = Utility.ConvertDataItemList(pFlat->y_values);
            key_x_values = Utility.ConvertDataItemList(pFlat->key_x_values);
            key_y_values = Utility.ConvertDataItemList(pFlat->key_y_values);
            line_color = pFlat->line_color;
            y_axis = pFlat->y_axis;
        }
    }

    public partial class Axis
    {
        public unsafe void SetFlat(__MIDL___MIDL_itf_yddsH_0001_0066_0043* pFlat)
        {
            if (pFlat == null)
            {
                return;
            }
            id = pFlat->id;
            sym_name = Utility.ConvertString(pFlat->sym_name);
            label = Utility.ConvertString(pFlat->label);
            help = Utility.ConvertString(pFlat->help);
            validity = pFlat->validity;
            masks = Utility.ConvertMasks(pFlat->masks);
            min_value = pFlat->min_value;
            max_value = pFlat->max_value;
            scaling = pFlat->scaling;
            constant_unit = Utility.ConvertString(pFlat->constant_unit);
        }
    }

    public partial class Refresh
    {
        public unsafe void SetFlat(__MIDL___MIDL_itf_yddsH_0001_0066_0050* pFlat)
        {
            if (pFlat == null)
            {
                return;
            }
            id = pFlat->id;
            sym_name = Utility.ConvertString(pFlat->sym_name);
            label = Utility.ConvertString(pFlat->label);
            help = Utility.ConvertString(pFlat->help);
            validity = pFlat->validity;
            depend_items = Utility.ConvertOpRefList(pFlat->depend_items);
            update_items = Utility.ConvertOpRefList(pFlat->update_items);
        }
    }
}
