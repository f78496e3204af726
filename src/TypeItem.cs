public enum TypeItem {
	coin,
	text
}
