/*
 * Evaluates a conditional expression tree down to one value. Resolve dispatches on the expression
 * type. ResolveExpressionElement reduces a postfix element list to an int on a stack.
 * ResolveExpressionParts picks the matching part and recursively resolves its Under tree. Each
 * public Get method reruns the whole resolution and converts the resulting element to a string,
 * int, double or enum array, falling back to a default; items read through the manager go to
 * EvaluationObjectList. With all-path checking on, every If and Select branch is walked, condition
 * variables count as 0, and their ids go to EvaluationIdList instead.
 */
namespace Welbetor.DragonX.Hart
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Welbetor.Dds.Hart;

    /// <summary>
    /// Conditional(XML用クラス)内のConditional式を解決するクラス
    /// </summary>
    public class ConditionalResolver
    {
        // Conditionalインタフェースを実装するXML用クラス
        Conditional conditional;

        /// <summary>
        /// Looks up variable ids for GetInt, GetDouble and ResolveExpressionElement, but only when
        /// all-path mode is off.
        /// </summary>
        HartDragonXManager hdxManager;
        /// <summary>
        /// When true, the manager is never asked for values: condition variables count as 0, a
        /// resolved variable result leaves the default, and ids are only recorded in
        /// EvaluationIdList.
        /// </summary>
        bool isTryAllPath;

        /// <summary>
        /// 条件評価で使用されたHart_ItemBaseInfomationリストを返却
        /// </summary>
        public List<IItemBaseInformation> EvaluationObjectList { get; set; }

        /// <summary>
        /// 条件評価で使用されたHart_ItemIBaseInfomationのId情報リストを返却
        /// </summary>
        public List<uint> EvaluationIdList { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ConditionalResolver(HartDragonXManager hdxManager, Conditional c, bool AllPathTest = false)
        {
            this.hdxManager = hdxManager;
            this.conditional = c;
            // Both lists start empty and are only ever appended to, so they accumulate across
            // every Get call made on this instance.
            this.EvaluationObjectList = new List<IItemBaseInformation>();
            this.EvaluationIdList = new List<uint>();
            this.isTryAllPath = AllPathTest;

            // 全パターンチェック時のみ条件を評価する(Nothingは除外)
            if (isTryAllPath && c.Type != ExpressionType.Nothing)
            {
                // Resolving once here fills EvaluationIdList before construction ends; the
                // resolved element itself is discarded.
                Resolve(this.conditional);
            }
        }

		/// <summary>
		/// 解決された文字値返却
		/// </summary>
		/// <param name="Default">取得ミス時のデフォルト値</param>
		/// <returns>解決された文字値</returns>
		public string GetString(string Default = "")
		{
			string Result = Default;
			// Resolve throws on a Nothing expression, so the Get methods test for it first and
			// return the default untouched.
			if (conditional.Type == ExpressionType.Nothing) return Result;

			// The whole tree is resolved again on every call; no result is cached.
			ExpressionElement ee = Resolve(this.conditional);
			// Null means no part matched, or a Direct part had no element, so the default stands.
			if (ee != null) 
			{
				// Element types not listed below leave Result at Default.
				switch (ee.Type)
				{
					case ExpressionElementType.Strconst:
                        Result = ee.Operand.StringConst;
						break;

					// A variable id gives the id number itself as text, not the variable's value;
					// no item is read or recorded.
					case ExpressionElementType.VarId:
						Result = ee.Operand.Id.ToString();
						break;

					case ExpressionElementType.Intcst:
                        Result = ee.Operand.Int32Const.ToString();
						break;

					case ExpressionElementType.Fpcst:
                        // double.ToString formats with the current culture, so 1.5 can come out as
                        // "1,5" on some machines.
                        Result = ee.Operand.DoubleConst.ToString();
						break;

					case ExpressionElementType.EnumDescs:
                        Result = ee.Operand.EnumDescs.ToString();
						break;
				}
			}

			return Result;
		}

		/// <summary>
		/// 解決された整数値返却
		/// </summary>
		/// <param name="Default">取得ミス時のデフォルト値</param>
		/// <returns>解決された整数値</returns>
		public int GetInt(int Default = 0)
		{
			int Result = Default;
			if (conditional.Type == ExpressionType.Nothing) return Result;

            ExpressionElement ee = Resolve(this.conditional);
			if (ee != null)
			{
				// Enum sets and unlisted element types leave the default.
				switch(ee.Type)
				{
                    case ExpressionElementType.EnumDescs:
                        break;
					// int.TryParse writes 0 to Result when parsing fails, so a string such as
					// "abc" yields 0, not Default.
					case ExpressionElementType.Strconst:
                        // 念のため
												int.TryParse((string)ee.Operand.StringConst, out Result);
						break;

					case ExpressionElementType.VarId:
						// In all-path mode the id is only recorded and Default is returned,
						// without touching the manager.
						if(this.isTryAllPath)
						{
                            EvaluationIdList.Add(ee.Operand.Id);
							break;
						}

                        // The item's renew bytes are decoded through BytesConverter.FromByteArray
                        // and narrowed to int, then the item is added to EvaluationObjectList.
                        IItemBaseInformation ibInfo = hdxManager.GetItemBaseInformation(ee.Operand.Id);
                        IValueAccessable valibi = ibInfo as IValueAccessable;
						Result = (int)BytesConverter.FromByteArray(valibi.renew);

                        EvaluationObjectList.Add(ibInfo);
						break;

					case ExpressionElementType.Intcst:
                        Result = (int)ee.Operand.Int32Const;
						break;

					// The cast truncates toward zero, e.g. 2.9 gives 2 and -2.9 gives -2.
					case ExpressionElementType.Fpcst:
                        // DOUBLE座金は整数に変換で。
                        Result = (int)ee.Operand.DoubleConst;
						break;
				}
			}

			return Result;
		}

        /// <summary>
        /// 解決された浮動小数値返却
        /// </summary>
        /// <param name="Default">取得ミス時のデフォルト値</param>
        /// <returns>解決された浮動小数値</returns>
        public double GetDouble(double Default = 0d)
        {
			double Result = Default;
			if (conditional.Type == ExpressionType.Nothing) return Result;

            ExpressionElement ee = Resolve(this.conditional);
            if (ee != null)
            {
                switch (ee.Type)
                {
                    case ExpressionElementType.EnumDescs:
                        break;
                    case ExpressionElementType.Strconst:
						// As in GetInt, a failed double.TryParse sets Result to 0; parsing follows
						// the current culture.
						double.TryParse((string)ee.Operand.StringConst, out Result);
                        break;

                    case ExpressionElementType.VarId:
                        if (this.isTryAllPath)
                        {
                            EvaluationIdList.Add(ee.Operand.Id);
                            break;
                        }

                        // The renew bytes go through FromByteArrayToDouble whatever the variable's
                        // declared type, and the item is recorded in EvaluationObjectList.
                        IItemBaseInformation ibInfo = hdxManager.GetItemBaseInformation(ee.Operand.Id);
                        IValueAccessable valibi = ibInfo as IValueAccessable;
                        Result = (double)BytesConverter.FromByteArrayToDouble(valibi.renew);

                        EvaluationObjectList.Add(ibInfo);

                        break;

                    case ExpressionElementType.Intcst:
                        // The integer constant widens to double without loss, e.g. 3 becomes 3.0.
                        Result = (int)ee.Operand.Int32Const;
                        break;

                    case ExpressionElementType.Fpcst:
                        Result = ee.Operand.DoubleConst;
                        break;
                }
            }

			return Result;
        }

        /// <summary>
        /// 解決された列挙値返却
        /// </summary>
        /// <param name="Enums">基本となる列挙値</param>
        /// <returns>解決された列挙値</returns>
        public ENUM_VALUE[] GetEnums(ENUM_VALUE[] Enums)
        {
            ENUM_VALUE[] Result = new ENUM_VALUE[0];
            // A Nothing expression returns an empty array, not the base values passed in.
            if (conditional.Type == ExpressionType.Nothing) return Result;

            // The working copy keeps the caller's array unmodified.
            List<ENUM_VALUE> ResultList = new List<ENUM_VALUE>(Enums);
            ExpressionElement ee = Resolve(this.conditional);
            // Any result other than an enum set returns the base values unchanged.
            if (ee != null && ee.Type == ExpressionElementType.EnumDescs)
            {
                List<ENUM_VALUE> condEnumList = new List<ENUM_VALUE>();
                foreach (ENUM_VALUE e in ee.Operand.EnumDescs)
                {
                    // Membership is tested against the base list only. Base {0,1} with resolved
                    // {1,2} gives {0,1,2}, and a value repeated inside the resolved set is added
                    // once per occurrence.
                    if(!IsIncludedEnum(e, ResultList))
                        condEnumList.Add(e);
                }
                // New values are appended after the base values, in resolved order.
                ResultList.AddRange(condEnumList);
            }
            Result = ResultList.ToArray();
            return Result;
        }

        /// <summary>
        /// メンバ内Enum要素判定メソッド
        /// </summary>
        /// <param name="condVal">検索値</param>
        /// <param name="CondEnumList">検索対象内包リスト</param>
        /// <returns>検索値が検索対象リスト内に存在する場合に限りtrueを返却</returns>
        private bool IsIncludedEnum(ENUM_VALUE condVal, List<ENUM_VALUE> CondEnumList)
        {
            // Linear search comparing only the value field; other fields of ENUM_VALUE are
            // ignored.
            foreach (ENUM_VALUE e in CondEnumList)
            {
                if (e.value == condVal.value) return true;
            } 
            return false;
        }

        /// <summary>
        /// 実際の条件解決処理はここから行われる
        /// </summary>
        /// <param name="c">Conditional(XML用クラス)</param>
        /// <returns>条件解決値</returns>
        private ExpressionElement Resolve(Conditional c)
        {
            ExpressionElement ret = null;

            int condition;
            // Select and If run the same steps: the condition becomes an int, and the part types
            // then decide between case matching and true/false tests.
            switch (c.Type)
            {
                case ExpressionType.Select:
                    condition = ResolveExpressionElement(c.Condition);
                    ret = ResolveExpressionParts(c.Parts, condition);
                    break;

                case ExpressionType.If:
                    int evaluationValue = ResolveExpressionElement(c.Condition);
                    ret = ResolveExpressionParts(c.Parts, evaluationValue);
                    break;

                // Direct has no condition; the parts are scanned with the default evaluation value
                // 0.
                case ExpressionType.Direct:
                    ret = ResolveExpressionParts(c.Parts);
                    break;

                // Throwing here also applies to any nested Under tree of type Nothing reached
                // during resolution.
                case ExpressionType.Nothing:
                    throw new Exception();

                case ExpressionType.Unknown:
                default:
                    throw new Exception();
            }

            return ret;
        }

        /// <summary>
        /// Conditionalのelement要素合成メソッド
        /// </summary>
        /// <param name="eeList">条件のelement要素リスト</param>
        /// <returns>条件解決値</returns>
        private int ResolveExpressionElement(ExpressionElement[] eeList)
        {
            // Elements are in postfix order: operands push and each operator pops its inputs and
            // pushes one result. Binary operators pop the right operand first.
            Stack<int> stack = new Stack<int>();

            foreach (ExpressionElement ee in eeList)
            {
                int temp_v = 0;
                switch (ee.Type)
                {
                    case ExpressionElementType.Intcst:
                        stack.Push(ee.Operand.Int32Const);
                        break;

                    // Double constants are truncated toward zero so the whole evaluation stays in
                    // int.
                    case ExpressionElementType.Fpcst:
                        // DOUBLE座金は整数に変換で。
                        stack.Push((int)ee.Operand.DoubleConst);
                        break;

                    case ExpressionElementType.VarId:
                        // All-path mode records the id and pushes the placeholder 0 without
                        // reading the manager.
                        if (this.isTryAllPath)
                        {
                            EvaluationIdList.Add(ee.Operand.Id);
                            stack.Push(0);
                            break;
                        }

                        IItemBaseInformation ibInfo = hdxManager.GetItemBaseInformation(ee.Operand.Id);
                        // A non-variable id, or a variable of a type not listed below (text),
                        // pushes 0, as in all-path checking.
                        if (ibInfo is IVariable)
                        {
                            IValueAccessable valibi = ibInfo as IValueAccessable;
                            // The variable's declared value type decides how its renew bytes are
                            // decoded.
                            switch ((Welbetor.Dds.Hart.ValueType)(ibInfo as IVariable).type_size.type)
                            {
                                case Welbetor.Dds.Hart.ValueType.INTEGER:
                                case Welbetor.Dds.Hart.ValueType.UNSIGNED:
                                case Welbetor.Dds.Hart.ValueType.ENUMERATED:
                                case Welbetor.Dds.Hart.ValueType.BIT_ENUMERATED:
                                    stack.Push((int)BytesConverter.FromByteArray(valibi.renew));
                                    break;

                                // Floating values are decoded as double, then truncated, e.g. 3.7
                                // pushes 3.
                                case Welbetor.Dds.Hart.ValueType.FLOAT:
                                case Welbetor.Dds.Hart.ValueType.DOUBLE:
                                    stack.Push((int)BytesConverter.FromByteArrayToDouble(valibi.renew));
                                    break;

                                default:
                                    stack.Push(0);
                                    break;
                            }
                            // Only items that are variables are recorded, even when their type
                            // falls to the default case.
                            EvaluationObjectList.Add(ibInfo);
                        }
                        else
                        {
                            stack.Push(0);
                        }
                        break;

                    // Logical not: 0 becomes 1 and any non-zero value becomes 0.
                    case ExpressionElementType.Not:
                        stack.Push(stack.Pop() == 0 ? 1 : 0);
                        break;

                    case ExpressionElementType.Neg:
                        stack.Push(-stack.Pop());
                        break;

                    // Bitwise complement, e.g. 0 becomes -1.
                    case ExpressionElementType.Bneg:
                        stack.Push(~stack.Pop());
                        break;

                    case ExpressionElementType.Add:
                        stack.Push(stack.Pop() + stack.Pop());
                        break;

                    // Negating the first pop (the right operand) and adding the left gives left
                    // minus right, e.g. [10, 4, Sub] pops 4 then 10 and pushes 6.
                    case ExpressionElementType.Sub:
                        stack.Push(-(stack.Pop()) + stack.Pop());
                        break;

                    case ExpressionElementType.Mul:
                        stack.Push(stack.Pop() * stack.Pop());
                        break;

                    // The divisor is popped first and held, so this computes left / right with
                    // truncation, e.g. [7, 2, Div] gives 3; a zero divisor throws
                    // DivideByZeroException.
                    case ExpressionElementType.Div:
                        temp_v = stack.Pop();
                        stack.Push(stack.Pop() / temp_v);
                        break;

                    // The remainder keeps the left operand's sign, e.g. [-7, 2, Mod] gives -1; a
                    // zero divisor throws.
                    case ExpressionElementType.Mod:
                        temp_v = stack.Pop();
                        stack.Push(stack.Pop() % temp_v);
                        break;

                    // C# uses only the low five bits of an int shift count, so a count of 33
                    // shifts by 1.
                    case ExpressionElementType.LShift:
                        temp_v = stack.Pop();
                        stack.Push(stack.Pop() << temp_v);
                        break;

                    // Right shift of an int keeps the sign, e.g. [-8, 1, RShift] gives -4.
                    case ExpressionElementType.RShift:
                        temp_v = stack.Pop();
                        stack.Push(stack.Pop() >> temp_v);
                        break;

                    case ExpressionElementType.And:
                        stack.Push(stack.Pop() & stack.Pop());
                        break;

                    case ExpressionElementType.Or:
                        stack.Push(stack.Pop() | stack.Pop());
                        break;

                    case ExpressionElementType.Xor:
                        stack.Push(stack.Pop() ^ stack.Pop());
                        break;

                    // Both operands were evaluated when pushed, so nothing is short-circuited; the
                    // result is normalized to 1 or 0, e.g. [5, 2, LAnd] gives 1.
                    case ExpressionElementType.LAnd:
                        temp_v = stack.Pop();
                        stack.Push((stack.Pop() != 0) && (temp_v != 0) ? 1 : 0);
                        break;

                    case ExpressionElementType.LOr:
                        temp_v = stack.Pop();
                        stack.Push((stack.Pop() != 0) || (temp_v != 0) ? 1 : 0);
                        break;

                    // With the right operand popped first this tests left < right, e.g. [2, 5, Lt]
                    // checks 5 > 2 and pushes 1.
                    case ExpressionElementType.Lt:
                        stack.Push(stack.Pop() > stack.Pop() ? 1 : 0);
                        break;

                    // Tests left > right.
                    case ExpressionElementType.Gt:
                        stack.Push(stack.Pop() < stack.Pop() ? 1 : 0);
                        break;

                    // Tests left <= right.
                    case ExpressionElementType.Le:
                        stack.Push(stack.Pop() >= stack.Pop() ? 1 : 0);
                        break;

                    // Tests left >= right.
                    case ExpressionElementType.Ge:
                        stack.Push(stack.Pop() <= stack.Pop() ? 1 : 0);
                        break;

                    case ExpressionElementType.Eq:
                        stack.Push(stack.Pop() == stack.Pop() ? 1 : 0);
                        break;

                    case ExpressionElementType.NEq:
                        stack.Push(stack.Pop() != stack.Pop() ? 1 : 0);
                        break;

                    // An unknown element type aborts the whole evaluation with an exception.
                    case ExpressionElementType.Unknown:
                    default:
                        throw new Exception();
                }
            }

            // The top value is the result and anything below it is ignored; an empty list, or an
            // operator without enough operands, makes Pop throw InvalidOperationException.
            return stack.Pop();
        }

        /// <summary>
        /// 条件解決用メソッド
        /// </summary>
        /// <param name="epList">選択肢リスト</param>
        /// <param name="EvaluationValue">解決用評価値(IF文のみ利用)</param>
        /// <returns>条件解決値</returns>
        private ExpressionElement ResolveExpressionParts(ExpressionPart[] epList, int EvaluationValue = 0)
        {
            // Stays null when nothing matches, which the Get methods turn into their default.
            ExpressionElement Result = null;

            bool match = false;
            // Parts are checked in list order, and outside all-path mode the first match wins, so
            // a Select_DefaultPart must follow its cases. With value 2 and parts Case 1, Case 2,
            // Default, Case 2's Under is resolved and Default is never reached.
            foreach (ExpressionPart ep in epList)
            {
                switch (ep.Type)
                {
                    case ExpressionPartType.Case:
                        // The case label is itself a postfix list, evaluated like the condition,
                        // so its variables are also read or recorded.
                        if (ResolveExpressionElement(ep.Condition) == EvaluationValue)
                        {
                            match = true;
                        }
                        break;

                    // A Direct part supplies a literal element rather than a subtree and does not
                    // end the loop, so a later Direct part replaces an earlier one; an empty list
                    // leaves Result as it was.
                    case ExpressionPartType.Direct:
                        if (ep.Condition.Count() != 0)
                            Result = ep.Condition[0];
                        break;

                    // FalsePart matches on 0 and TruePart on any non-zero value, such as -1.
                    case ExpressionPartType.If_FalsePart:
                        if (EvaluationValue == 0)
                        {
                            match = true;
                        }
                        break;

                    case ExpressionPartType.If_TruePart:
                        if (EvaluationValue != 0)
                        {
                            match = true;
                        }
                        break;

                    case ExpressionPartType.Select_DefaultPart:
                        match = true;
                        break;

                    case ExpressionPartType.Unknown:
                        throw new Exception();

                    default:
                        throw new Exception();
                }

                // In all-path mode every If and Select part resolves its Under tree, whatever the
                // placeholder values of the condition give.
                if (match || (this.isTryAllPath && ep.Type != ExpressionPartType.Direct))
                {
                    // Recursion lets a nested Select, If or Direct tree reduce to one element.
                    Result = Resolve(ep.Under);

                    // 全パータンチェック実行中に評価対象値を返さないように。
                    if (!this.isTryAllPath)
                    {
                        break;
                    }
                }
            }

            // In all-path mode this holds whatever the last part that set Result produced.
            return Result;
        }
    }
}
