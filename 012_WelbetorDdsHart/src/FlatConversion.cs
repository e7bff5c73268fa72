/*
 * Converts the flat records handed out by the DD service (YDDSHLib) into the managed item classes.
 * Each SetFlat or SetStruct takes a typed pointer to one record, returns early on a null pointer,
 * and then fills the item's fields. The shared id, name, label, help and validity go through
 * SetBase; counted strings go through ConvertString; pointer-plus-count arrays go through
 * ConvertList, with a lambda per entry that builds the managed struct and may convert nested
 * lists, strings or trails the same way. Nothing is freed here, so the native memory is only read
 * and must stay valid during the call.
 */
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
            // A zero pointer means the string is absent, so the result is null rather than an
            // empty string; callers can tell the two apart.
            if (pChar == 0)
            {
                return null;
            }
            // With an explicit length, Marshal.PtrToStringAnsi reads exactly that many bytes and
            // keeps any NUL characters in the result, so the NUL search below is what trims
            // padding. A length of 0 gives an empty string.
            string str = Marshal.PtrToStringAnsi((IntPtr)pChar, length);
            int end = str.IndexOf('\0');
            // For example, 8 bytes holding "ABC" followed by five NULs: IndexOf gives 3, so the
            // result is "ABC". With no NUL in the buffer, all 8 characters are kept.
            return end < 0 ? str : str.Substring(0, end);
        }

        public static string ConvertString(YDDSH_STRING str)
        {
            // YDDSH_STRING pairs the pointer str with its byte count len, and both are passed on
            // unchanged.
            return ConvertCharToSystemString(str.str, str.len);
        }

        public static MASKS ConvertMasks(uint attr_avail)
        {
            // Only attr_avail, the bitmask of available attributes, is set; every other MASKS
            // member stays at its default.
            MASKS masks = new MASKS();
            masks.attr_avail = attr_avail;
            return masks;
        }

        /// <summary>
        /// Copies the members every item has (IItemBaseInformation) out of a flat record.
        /// </summary>
        public static void SetBase(IItemBaseInformation item, uint id, YDDSH_STRING sym_name, YDDSH_STRING label, YDDSH_STRING help, uint validity)
        {
            // The three strings may each come back null on their own, so a record can have a name
            // but no label or help.
            item.id = id;
            item.sym_name = ConvertString(sym_name);
            item.label = ConvertString(label);
            item.help = ConvertString(help);
            item.validity = validity;
        }

        /// <summary>
        /// Converts each TFlat entry of a list; a null pointer gives a null array.
        /// </summary>
        public static unsafe T[] ConvertList<TFlat, T>(YDDSH_LIST list, Func<TFlat, T> convert) where TFlat : unmanaged
        {
            // When the pointer is zero, count is not looked at and the result is null. Wrappers
            // that want an empty array add ?? themselves.
            if (list.list == 0)
            {
                return null;
            }
            // The array is sized by count, so a nonzero pointer with count 0 gives an empty array.
            T[] ret = new T[list.count];
            for (int i = 0; i < list.count; i++)
            {
                // TFlat must match the native entry layout exactly, because entry i is read at
                // list.list plus i times sizeof(TFlat). For example, with TFlat double, entry 2
                // starts at byte offset 16.
                ret[i] = convert(((TFlat*)list.list)[i]);
            }
            return ret;
        }

        public static uint[] ConvertUIntList(YDDSH_LIST list)
        {
            // The conversion is the identity, so the uints are copied one to one into a managed
            // array.
            return ConvertList(list, (uint v) => v);
        }

        public static double[] ConvertDoubleList(YDDSH_LIST list)
        {
            return ConvertList(list, (double v) => v);
        }

        public static ENUM_VALUE[] ConvertEnumList(YDDSH_LIST list)
        {
            // The trailing ?? means an enum list is never null: a zero pointer gives an empty
            // array, unlike the other list helpers here.
            return ConvertList(list, (YDDSH_ENUM_VALUE p) =>
            {
                ENUM_VALUE e = new ENUM_VALUE();
                e.desc = ConvertString(p.desc);
                e.help = ConvertString(p.help);
                e.value = p.value;
                return e;
            }) ?? new ENUM_VALUE[0];
        }

        public static MEMBER[] ConvertMemberList(YDDSH_LIST list)
        {
            // Each member's reference type is cast from the stored number to ItemType. A zero list
            // pointer gives null.
            return ConvertList(list, (YDDSH_MEMBER p) =>
            {
                MEMBER m = new MEMBER();
                m.evaled = p.evaled;
                m.name = p.name;
                m.@ref = new DESC_REF();
                m.@ref.id = p.@ref.id;
                m.@ref.type = (ItemType)p.@ref.type;
                m.desc = ConvertString(p.desc);
                m.help = ConvertString(p.help);
                return m;
            });
        }

        public static DATA_ITEM[] ConvertDataItemList(YDDSH_LIST list)
        {
            // Data items keep the raw data word, flags and width; only type is cast to
            // DataItemType.
            return ConvertList(list, (YDDSH_DATA_ITEM p) =>
            {
                DATA_ITEM d = new DATA_ITEM();
                d.data = p.data;
                d.type = (DataItemType)p.type;
                d.flags = p.flags;
                d.width = p.width;
                return d;
            });
        }

        public static OP_REF_ITEM[] ConvertOpRefList(YDDSH_LIST list)
        {
            return ConvertList(list, (YDDSH_OP_REF p) =>
            {
                OP_REF_ITEM o = new OP_REF_ITEM();
                o.op_id = p.op_id;
                o.op_subindex = p.op_subindex;
                return o;
            });
        }

        /// <summary>
        /// Each operand converts its own string constant and enum list. So a missing enum list
        /// inside an operand becomes an empty array, while a missing condition list stays null.
        /// </summary>
        public static EXPRESSION_ELEMENT[] ConvertExpressionList(YDDSH_LIST list)
        {
            return ConvertList(list, (YDDSH_EXPRESSION_ELEMENT p) =>
            {
                EXPRESSION_ELEMENT e = new EXPRESSION_ELEMENT();
                e.type = p.type;
                e.operand = new OPERAND();
                e.operand.id = p.operand.id;
                e.operand.int32const = p.operand.int32const;
                e.operand.doubleconst = p.operand.doubleconst;
                e.operand.stringconst = ConvertString(p.operand.stringconst);
                e.operand.enumlist = ConvertEnumList(p.operand.enumlist);
                return e;
            });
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
            // Base fields come first, and the rest follows in the record's own layout. A null list
            // pointer inside the record leaves just that field null.
            Utility.SetBase(this, pFlat->id, pFlat->sym_name, pFlat->label, pFlat->help, pFlat->validity);
            masks = Utility.ConvertMasks(pFlat->masks);
            class_attr = (Classes)pFlat->class_attr;
            handling = (Handling)pFlat->handling;
            // TYPE_SIZE is built from two separate flat fields, type and size.
            type_size = new TYPE_SIZE();
            type_size.type = pFlat->type;
            type_size.size = pFlat->size;
            display = Utility.ConvertString(pFlat->display);
            edit = Utility.ConvertString(pFlat->edit);
            enums = Utility.ConvertEnumList(pFlat->enums);
            // index_item_array and resp_codes are copied as stored and not resolved here.
            index_item_array = pFlat->index_item_array;
            resp_codes = pFlat->resp_codes;
            // Each of the seven action lists is converted on its own, so any of them can be null
            // while the others are filled.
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
            // min_val and max_val are lists of doubles; a zero pointer leaves the bound list null.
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
            // Same order as Variable: base fields, then masks, then the menu-specific fields.
            Utility.SetBase(this, pFlat->id, pFlat->sym_name, pFlat->label, pFlat->help, pFlat->validity);
            masks = Utility.ConvertMasks(pFlat->masks);
            style = (MenuStyle)pFlat->style;
            style_string = Utility.ConvertString(pFlat->style_string);
            // Each menu entry keeps its qualifier, optional user string, target id, subindex and
            // item type. A zero items pointer leaves items null.
            items = Utility.ConvertList(pFlat->items, (YDDSH_MENU_ITEM p) =>
            {
                MENU_ITEM item = new MENU_ITEM();
                item.qual = (QualifierType)p.qual;
                item.user_string = Utility.ConvertString(p.user_string);
                item.id = p.id;
                item.subindex = p.subindex;
                item.type = (ItemType)p.type;
                return item;
            });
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
            Utility.SetBase(this, pFlat->id, pFlat->sym_name, pFlat->label, pFlat->help, pFlat->validity);
            masks = Utility.ConvertMasks(pFlat->masks);
            // The four id lists are independent, and each is null when its pointer is zero.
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
            Utility.SetBase(this, pFlat->id, pFlat->sym_name, pFlat->label, pFlat->help, pFlat->validity);
            // var is copied as stored; var_units is the list of ids converted with
            // ConvertUIntList.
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
            if (pStruct == null)
            {
                conditional = new CONDITIONAL[0];
                return;
            }
            // Two nested levels: each CONDITIONAL carries a condition expression list and a list
            // of parts, and each part has its own condition list. A zero conditional pointer
            // inside a non-null struct also gives an empty array, matching the null-struct case.
            conditional = Utility.ConvertList(pStruct->conditional, (YDDSH_CONDITIONAL p) =>
            {
                CONDITIONAL c = new CONDITIONAL();
                c.type = p.type;
                c.condition = Utility.ConvertExpressionList(p.condition);
                // Parts fall back to an empty array, but a part's own condition can still be null,
                // because ConvertExpressionList does not add a fallback.
                c.part = Utility.ConvertList(p.part, (YDDSH_EXPRESSION_PART q) =>
                {
                    EXPRESSION_PART part = new EXPRESSION_PART();
                    part.type = q.type;
                    part.condition = Utility.ConvertExpressionList(q.condition);
                    part.under = q.under;
                    return part;
                }) ?? new EXPRESSION_PART[0];
                return c;
            }) ?? new CONDITIONAL[0];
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
            Utility.SetBase(this, pFlat->id, pFlat->sym_name, pFlat->label, pFlat->help, pFlat->validity);
            masks = Utility.ConvertMasks(pFlat->masks);
            path = Utility.ConvertString(pFlat->path);
            // The link reference is rebuilt field by field, with its type cast to ItemType.
            link = new DESC_REF();
            link.id = pFlat->link.id;
            link.type = (ItemType)pFlat->link.type;
            entry = new BINARY_IMAGE();
            entry.length = pFlat->entry.length;
            // The length is copied even when the data pointer is zero; then entry.data stays null,
            // so a non-zero length does not guarantee bytes are present.
            if (pFlat->entry.data != 0)
            {
                entry.data = new byte[pFlat->entry.length];
                // The same length sizes the array and the copy. For example, length 3 creates a
                // 3-byte array, and exactly 3 bytes are copied from the native buffer.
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
            Utility.SetBase(this, pFlat->id, pFlat->sym_name, pFlat->label, pFlat->help, pFlat->validity);
            masks = Utility.ConvertMasks(pFlat->masks);
            // Chart members go through ConvertMemberList; the sizes, cycle time and length are
            // copied as stored.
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
            Utility.SetBase(this, pFlat->id, pFlat->sym_name, pFlat->label, pFlat->help, pFlat->validity);
            masks = Utility.ConvertMasks(pFlat->masks);
            // Graph keeps its x-axis reference as stored, next to the converted member list.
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
            Utility.SetBase(this, pFlat->id, pFlat->sym_name, pFlat->label, pFlat->help, pFlat->validity);
            masks = Utility.ConvertMasks(pFlat->masks);
            height = pFlat->height;
            width = pFlat->width;
            orient = pFlat->orient;
            handling = (Handling)pFlat->handling;
            // vectors is a list whose entries are themselves YDDSH_LIST headers. Each header is
            // read by value, and its count and limit are copied before its entries are converted
            // with a second ConvertList.
            vectors = Utility.ConvertList(pFlat->vectors, (YDDSH_LIST v) =>
            {
                H_VECTOR vector = new H_VECTOR();
                vector.count = v.count;
                vector.limit = v.limit;
                // An inner vector with a zero pointer becomes an empty item array, but a zero
                // outer vectors pointer leaves vectors null.
                vector.list = Utility.ConvertList(v, (YDDSH_VECTOR_ITEM p) =>
                {
                    H_VECTOR_ITEM item = new H_VECTOR_ITEM();
                    item.type = p.type;
                    item.vector = new H_VECTOR_UNION();
                    item.vector.type = p.vector.type;
                    item.vector.iconst = p.vector.iconst;
                    item.vector.fconst = p.vector.fconst;
                    item.vector.str = Utility.ConvertString(p.vector.str);
                    // The reference is a pointer held as an int. It is read only when nonzero;
                    // otherwise item.vector.@ref keeps whatever H_VECTOR_UNION's constructor gives
                    // it.
                    if (p.vector.@ref != 0)
                    {
                        YDDSH_H_OP_REF_TRAIL* r = (YDDSH_H_OP_REF_TRAIL*)p.vector.@ref;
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
                        // The trail is read as trail_count consecutive YDDSH_RESOLVE_INFO entries.
                        // For example, count 2 reads t[0] and t[1] into a two-element array. A
                        // zero trail pointer leaves trail unset even if trail_count is nonzero.
                        if (r->trail != 0)
                        {
                            YDDSH_RESOLVE_INFO* t = (YDDSH_RESOLVE_INFO*)r->trail;
                            item.vector.@ref.trail = new H_RESOLVE_INFO[r->trail_count];
                            for (int i = 0; i < r->trail_count; i++)
                            {
                                item.vector.@ref.trail[i] = new H_RESOLVE_INFO();
                                item.vector.@ref.trail[i].type = t[i].type;
                                item.vector.@ref.trail[i].id = t[i].id;
                                item.vector.@ref.trail[i].element = t[i].element;
                            }
                        }
                    }
                    return item;
                }) ?? new H_VECTOR_ITEM[0];
                return vector;
            });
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
            Utility.SetBase(this, pFlat->id, pFlat->sym_name, pFlat->label, pFlat->help, pFlat->validity);
            masks = Utility.ConvertMasks(pFlat->masks);
            emphasis = pFlat->emphasis;
            y_axis = pFlat->y_axis;
            line_type = pFlat->line_type;
            line_color = pFlat->line_color;
            init_actions = Utility.ConvertUIntList(pFlat->init_actions);
            refresh_actions = Utility.ConvertUIntList(pFlat->refresh_actions);
            exit_actions = Utility.ConvertUIntList(pFlat->exit_actions);
            // Each member's operational reference is rebuilt with op_type and desc_type cast to
            // ItemType. The trail count and limit are copied as numbers, and no trail entries are
            // read in this conversion.
            members = Utility.ConvertList(pFlat->members, (YDDSH_OP_MEMBER p) =>
            {
                OP_MEMBER m = new OP_MEMBER();
                m.evaled = p.evaled;
                m.name = p.name;
                m.desc = Utility.ConvertString(p.desc);
                m.help = Utility.ConvertString(p.help);
                m.@ref = new OP_REF_TRAIL();
                m.@ref.op_id = p.@ref.op_id;
                m.@ref.op_subindex = p.@ref.op_subindex;
                m.@ref.op_type = (ItemType)p.@ref.op_type;
                m.@ref.op_block_id = p.@ref.op_block_id;
                m.@ref.op_block_instance = p.@ref.op_block_instance;
                m.@ref.desc_id = p.@ref.desc_id;
                m.@ref.desc_type = (ItemType)p.@ref.desc_type;
                m.@ref.bit_mask = p.@ref.bit_mask;
                m.@ref.trail_count = p.@ref.trail_count;
                m.@ref.trail_limit = p.@ref.trail_limit;
                return m;
            });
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
            Utility.SetBase(this, pFlat->id, pFlat->sym_name, pFlat->label, pFlat->help, pFlat->validity);
            masks = Utility.ConvertMasks(pFlat->masks);
            // Members use the shared member converter; each of the four data item lists below is
            // null when its pointer is zero.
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
            // x_values, y_values and their key lists are kept as separate arrays, whatever
            // number_of_points says.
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
            Utility.SetBase(this, pFlat->id, pFlat->sym_name, pFlat->label, pFlat->help, pFlat->validity);
            masks = Utility.ConvertMasks(pFlat->masks);
            // The axis bounds and scaling are copied as stored; only constant_unit needs string
            // conversion.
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
            Utility.SetBase(this, pFlat->id, pFlat->sym_name, pFlat->label, pFlat->help, pFlat->validity);
            // Both lists hold operational references made of an id and a subindex; each is null
            // when its pointer is zero.
            depend_items = Utility.ConvertOpRefList(pFlat->depend_items);
            update_items = Utility.ConvertOpRefList(pFlat->update_items);
        }
    }
}
