public enum TypeRotate {
	Left,
	Right
}
