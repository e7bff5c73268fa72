
/*
 * Makes state objects from a CondensedStatusMapStateType through one shared Instance. Each
 * CreateState call returns a new object; with no argument it makes a LoadedState, which serves as
 * the starting state.
 */
namespace Welbetor.Dtm.CondensedStatus.Infrastructure
{
    /// <summary>
    /// CondensedStatusMap状態クラスのファクトリ
    /// </summary>
    public class CondensedStatusMapStateFactory
    {
        #region メソッド
        /// <summary>
        /// シングルトンオブジェクトを生成
        /// </summary>
        /// <returns>CondensedStatusMapStateFactoryのシングルトンオブジェクト</returns>
        public static CondensedStatusMapStateFactory Instance
        {
            get
            {
                // The field initializer has already created the object, so this branch runs only
                // if the field is still null; there is no locking.
                if (_current == null)
                {
                    _current = new CondensedStatusMapStateFactory();
                }

                return _current;
            }
        }

        /// <summary>
        /// 状態タイプから状態クラスを生成する
        /// </summary>
        /// <param name="type">状態クラスの生成に使用する状態タイプ</param>
        /// <returns>状態クラスのオブジェクト</returns>
        public CondensedStatusMapState CreateState(CondensedStatusMapStateType type = CondensedStatusMapStateType.Loaded)
        {
            switch (type)
            {
                case CondensedStatusMapStateType.Loaded:
                    return new LoadedState();
                case CondensedStatusMapStateType.Standby:
                    return new StandbyState();
                case CondensedStatusMapStateType.Editing:
                    return new EditingState();
                case CondensedStatusMapStateType.ApplySucceeded:
                    return new ApplySucceededState();
                case CondensedStatusMapStateType.ApplyFailed:
                    return new ApplyFailedState();
                default:
                    // Any enum value not listed above gives null instead of a state.
                    return null;
            }
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// Created when the type is first initialized, before Instance is first read.
        /// </summary>
        private static CondensedStatusMapStateFactory _current = new CondensedStatusMapStateFactory();
        #endregion
    }
}
