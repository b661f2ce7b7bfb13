/*
 * Describes an array over an element type, with a rank fixed at construction. Name is the
 * element's name followed by a suffix that is assembled from ho.gsd results on first use and then
 * cached in suffix.
 */
using System;
using System.Text;

    internal sealed class ArrayTypeName : TypeWrapper
    {
        private int rank;
        private string suffix;

        public int Rank => this.rank;

        public override gv Kind => gv.array_decl;

        public override bool IsArray => true;

        public ArrayTypeName(TypeNode element, int rank) : base(element)
        {
            this.rank = rank;
        }

        public override string Name => base.Name + this.GetSuffix();

        /// <summary>
        /// The suffix is the opening piece, then one separator for each index below rank minus one,
        /// then the closing piece. Rank 3 gives two separators, and rank 1 or 0 gives none.
        /// </summary>
        private string GetSuffix()
        {
            if (this.suffix == null)
            {
                StringBuilder builder = new StringBuilder();
                builder.Append(ho.gsd("[", 57884));
                for (Int32 i = 0; i < this.rank; i++)
                {
                    bool notLast = i < this.rank - 1;
                    if (notLast)
                    {
                        builder.Append(ho.gsd(",", 60565));
                    }
                }

                builder.Append(ho.gsd("", 59700));
                this.suffix = builder.ToString();
            }

            return this.suffix;
        }
    }
