/*
 * The base node for type descriptions. It has a Kind and Is* flags that subclasses override, an
 * optional TypeName attached through NameInfo, and a DisplayName that combines the two.
 * JoinGenericArguments renders an argument list from each argument's DisplayName, and wrapper
 * subclasses use that text in their Name.
 */
using System;
using System.Text;

    internal class TypeNode : TypeSymbol
    {
        private TypeName nameInfo;
        private string displayName;
        public TypeNode[] typeArgs;

        public virtual gv Kind => gv.type;

        public bool HasGenericArgs => this.typeArgs != null && this.typeArgs.Length != 0;

        public virtual bool IsWrapper => false;

        public virtual bool IsArray => false;

        public virtual bool IsGeneric => false;

        public virtual bool IsByRef => false;

        public virtual bool IsLiteral => false;

        public virtual bool IsPointer => false;

        public virtual bool IsGenericParameter => false;

        public virtual TypeName NameInfo { get => this.nameInfo; set => this.nameInfo = value; }

        public override string Name => base.Name;

        /// <summary>
        /// DisplayName is computed once and cached, so a NameInfo set after the first read is not
        /// reflected. base.Name calls TypeSymbol's stored name directly, bypassing any override of
        /// Name. With NameInfo present, the ho.gsd piece and NameInfo.Name are appended.
        /// </summary>
        public virtual string DisplayName
        {
            get
            {
                if (this.displayName == null)
                {
                    if (this.NameInfo == null)
                    {
                        this.displayName = base.Name;
                    }
                    else
                    {
                        this.displayName = base.Name + ho.gsd("<|>", 63143) + this.NameInfo.Name;
                    }
                }

                return this.displayName;
            }
        }

        public TypeNode()
        {
        }

        public TypeNode(string name) : base(name)
        {
        }

        /// <summary>
        /// Each argument is enclosed between two ho.gsd pieces, and separators appear only between
        /// arguments. A null argument still gets its enclosing pieces, with nothing between them.
        /// An empty array yields only the outer pieces, and arguments itself must be non-null.
        /// </summary>
        protected string JoinGenericArguments(TypeNode[] arguments)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(ho.gsd("[", 59109));
            for (Int32 i = 0; i < arguments.Length; i++)
            {
                TypeNode argument = arguments[i];
                bool notFirst = i > 0;
                if (notFirst)
                {
                    builder.Append(ho.gsd(",", 62008));
                }

                builder.Append(ho.gsd("\"", 59109));
                if (argument != null)
                {
                    builder.Append(argument.DisplayName);
                }

                builder.Append(ho.gsd("\"", 58734));
            }

            builder.Append(ho.gsd("]", 58734));
            return builder.ToString();
        }
    }
