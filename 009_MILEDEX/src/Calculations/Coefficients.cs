namespace MILEDEX.Calculations {
	///<summary>
	///Class that contains the coefficients of the standard curve.
	///</summary>
	public class Coefficients {
		private double _b;
		private double _a;
		private double _c;
		private double _d;

		/// <summary>
		/// The arguments come in A, B, C, D order, which differs from the field order above.
		/// </summary>
		public Coefficients(double aA,double aB,double aC, double aD) {
			A = aA;
			B= aB;
			C = aC; 
			D = aD; 
		}
		///<summary>
		/// Clears old coefficients of the standard curve.
		/// </summary>
		public void Clear()	{
			// After Clear all four coefficients are 0.0, which a caller cannot tell apart from a
			// real curve of zeros.
			A = 0.0;
			B = 0.0;
			C = 0.0;
			D = 0.0;
		}

		///<summary>
		///Copies new coefficients of the standard curve.
		///</summary>
		public void CopyTo(Coefficients target)	{
			target.A = A;
			target.B = B;
			target.C = C;
			target.D = D;
		}

		///<summary>
		///Data member which contains the "B" parameter of the four parameter
		///logistic standard curve.
		///</summary>
		public double B	{
			get {return _b;}
			set {	_b = value;}
		}
		///<summary>
		///Data member which contains the "A" parameter of the four parameter
		///logistic standard curve.
		///</summary>
		public double A	{
			get {return _a;}
			set	{	_a = value;	}
		}

		///<summary>
		///Data member which contains the "C" parameter of the four parameter
		///logistic standard curve.
		///</summary>
		public double C	{
			get{ return _c;}
			set	{	_c = value;}
		}
		///<summary>
		///Data member which contains the "D" parameter of the four parameter
		///logistic standard curve.
		///</summary>
		public double D	{
			get	{	return _d;	}
			set	{	_d = value;	}
		}
	}
}
