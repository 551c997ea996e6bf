namespace zTables {
    public class TableBase {
        /// <summary>
        /// Shallow copy: reference fields in the clone share their objects with the original.
        /// </summary>
        public object Clone() {
            return MemberwiseClone();
        }

        public object GetValue(string FieldName, System.Type ClassType) {
            // Only public fields are found; a missing field returns null, the same as a field
            // holding null.
            System.Reflection.FieldInfo info = ClassType.GetField(FieldName);
            if (info == null)
                return null;
            else
                return info.GetValue(this);
        }
    }
}
