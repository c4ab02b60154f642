// The credit module's BigInteger (CreditMgr.AddCreditsToken) is System.Numerics.BigInteger.
global using BigInteger = System.Numerics.BigInteger;
