/*
 * Runs a rotating ad cycle through AdMobPlugin, tracking one current AdState and a loadedAd flag
 * that request callbacks set. Start reads the "rak" pref and, if ads are on, calls BeginLogic,
 * which picks Chartboost or AdMob and schedules the first RequestAd. RequestAd issues the request
 * for the current state after a delay; when a request fails, it switches state and schedules
 * another request. Callers use HasReadyAd and ConsumeAd for fullscreen ads and ShowAds/HideAds for
 * banners. Each show callback clears loadedAd, moves the state on and requests again after
 * adFequency seconds.
 */
using UnityEngine;

public class Ads : MyMono {
		/// <summary>
		/// The ad source that the next request or show targets; it changes only in request
		/// callbacks, show callbacks and banner retirement.
		/// </summary>
		private enum AdState {
				SHOW_CHARTBOOST,
				SHOW_ADMOB,
				SHOW_BANNER,
				SHOW_IAD_BANNER,
				SHOW_IAD_FULLSCREEN
		}

		private bool testingMode;
		/// <summary>
		/// Seconds between requests after an ad is shown; the first-run delay is a third of it and
		/// the AdMob or banner retry is half of it (15 s and 22.5 s with the default 45).
		/// </summary>
		public float adFequency = 45;
		public int adTreshhold = 5;
		public bool useBanners;
		public bool useAppleAds;
		public bool useChartboost;
		protected string testingDeviceId = "YOUR_TEST_DEVICE_ID";
		protected string androidAdId = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";
		protected string iosAdId = "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID";
		protected string wp8AdId = "YOUR_WP8_INTERSTITIAL_AD_UNIT_ID";
		protected string androidBannerId = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
		protected string iosBannerId = "YOUR_IOS_BANNER_AD_UNIT_ID";
		protected string wp8BannerId = "YOUR_WP8_BANNER_AD_UNIT_ID";
		/// <summary>
		/// Holds -1 until a banner is first shown in a cycle, then the Time.time deadline. For
		/// example, a banner shown at Time.time 100 with adFequency 45 gets a deadline of 145, and
		/// a HideAds call after that retires it.
		/// </summary>
		private float durationAdPlayback;
		/// <summary>
		/// Set to the success flag by every request callback, and cleared by every show callback
		/// and by banner retirement in HideAds.
		/// </summary>
		private bool loadedAd = false;
		private AdState state;

		/// <summary>
		/// Start overwrites this from the "rak" pref, but OnEnable runs before Start and so still
		/// sees the inspector value.
		/// </summary>
		public bool adsEnabled = true;

		/// <summary>
		/// Chartboost init and removal follow adsEnabled, not useChartboost.
		/// </summary>
		void OnEnable() {
				if (adsEnabled) {
						AdMobPlugin.InitChartboost(
							"YOUR_CHARTBOOST_APP_ID",
							"YOUR_CHARTBOOST_APP_SIGNATURE"
						);
				}
		}

		void OnApplicationPause(bool paused) {
				if (useChartboost) {
						Chartboost.CBBinding.pause(paused);
				}
		}

		void OnDisable() {
				if (adsEnabled) {
						AdMobPlugin.RemoveChartboost();
				}
		}

		/// <summary>
		/// Removes Chartboost and hides the iAd banner even when ads are disabled; the AdMob banner
		/// is hidden only when useBanners is set.
		/// </summary>
		public void ClearnUp() {
				AdMobPlugin.RemoveChartboost();
				if (useBanners) {
						AdMobPlugin.HideBannerView();
				}
				AdMobPlugin.HideiAdBanner();
		}

		public void BeginLogic() {
				// The explicit cast keeps only the low 32 bits of the tick count.
				Random.seed = (int) System.DateTime.Now.Ticks;

				state = useChartboost ? AdState.SHOW_CHARTBOOST : AdState.SHOW_ADMOB;
				// Resets the deadline so the next banner shown starts a fresh one.
				durationAdPlayback = -1;

				// "rft" defaults to 1, so the first BeginLogic call ever waits adFequency/3 and
				// then stores 0; every later call waits 1.25 s.
				int shouldDelay = MyPrefs.GetInt("rft", 1);

				if (shouldDelay == 1) {
						RequestAd(adFequency / 3f);
						MyPrefs.SetInt("rft", 0);
				} else {
						RequestAd(1.25f);
				}
		}

		void Start () {
				if (testingMode) {
						Debug.Log("WARNING! Make sure the game has the proper settings!");
				}

				// Ads stay on unless the stored "rak" value is something other than 1.
				adsEnabled = MyPrefs.GetInt("rak", 1) == 1;

				if (adsEnabled) {
						BeginLogic();
				}
		}

		/// <summary>
		/// Acts only in a banner state with a loaded ad. The deadline is set on the first show
		/// only, so repeated calls keep the original deadline. The callback retires the banner and
		/// requests the next ad.
		/// </summary>
		public void ShowAds() {
				if (!adsEnabled) return;
				
				if (state == AdState.SHOW_BANNER) {
						if (loadedAd) {
								if (durationAdPlayback == -1) {
										durationAdPlayback = Time.time + adFequency;
								}

								AdMobPlugin.ShowBannerView(delegate (bool clicked) {
										loadedAd = false;
										state = (useChartboost ? AdState.SHOW_CHARTBOOST : AdState.SHOW_ADMOB);
										AdMobPlugin.HideBannerView();
										RequestAd(adFequency);						
								});
						}
				} else if (state == AdState.SHOW_IAD_BANNER && loadedAd) {
						if (durationAdPlayback == -1) {
								durationAdPlayback = Time.time + adFequency;
						}

						AdMobPlugin.ShowiAdBanner(delegate (bool clicked) {
								loadedAd = false;
								state = AdState.SHOW_BANNER;
								AdMobPlugin.HideiAdBanner();
								RequestAd(adFequency);						
						});										
				}
		}

		/// <summary>
		/// Hides a banner that has been shown, but retires it only once its deadline has passed.
		/// Until then loadedAd stays true, so a later ShowAds shows the same banner again under the
		/// same deadline.
		/// </summary>
		public void HideAds() {
				if (!adsEnabled) return;

				if (state == AdState.SHOW_BANNER) {
						if (durationAdPlayback != -1) {
								AdMobPlugin.HideBannerView();
								if (durationAdPlayback < Time.time) {
										durationAdPlayback = -1;
										loadedAd = false;
										state = (useChartboost ? AdState.SHOW_CHARTBOOST : AdState.SHOW_ADMOB);
										RequestAd(adFequency);
								}
						}
				} else if (state == AdState.SHOW_IAD_BANNER) {
						if (durationAdPlayback != -1) {
								AdMobPlugin.HideiAdBanner();
								if (durationAdPlayback < Time.time) {
										durationAdPlayback = -1;
										loadedAd = false;
										state = AdState.SHOW_BANNER;
										RequestAd(adFequency);
								}				
						}
				}
		}

		/// <summary>
		/// The interstitial is created through the banner-view call with the Interstitial size and
		/// is later shown with ShowBannerView in ConsumeAd.
		/// </summary>
		public void CreateFullscreenView() {
				AdMobPlugin.CreateBannerView(
						androidAdId,
						AdMobPlugin.AdSize.Interstitial,
						false
				);
		}

		public void CreateBannerView() {
				AdMobPlugin.CreateBannerView(
						androidBannerId,
						AdMobPlugin.AdSize.SmartBanner,
						false
				);
		}

		/// <summary>
		/// Returns at once when ads are disabled; otherwise the request runs later through the
		/// inherited delay helper.
		/// </summary>
		public void RequestAd(float delayLoadingBy) {
				if (!adsEnabled) return;
				
				delay(delayLoadingBy, delegate () {
						// The state is read when the delayed delegate fires, not when RequestAd is
						// called, so a state change in between decides which request is made.
						switch(state) {
								case AdState.SHOW_ADMOB:
										CreateFullscreenView();

										// If AdMob fails, the cycle moves to banners when
										// useBanners is set, or otherwise back to the
										// Chartboost/AdMob start. It then retries after half of
										// adFequency.
										AdMobPlugin.RequestBannerAd(this, testingMode, testingDeviceId, delegate(bool s) {							
												loadedAd = s;								
												if (!s) {
														if (useBanners) {
																if (useAppleAds && !IsWeakHardware()) {
																		state = AdState.SHOW_BANNER;				
																} else {
																		state = AdState.SHOW_BANNER;	
																}								
														} else {
																state = (useChartboost ? AdState.SHOW_CHARTBOOST : AdState.SHOW_ADMOB);
														}
														durationAdPlayback = -1;
														RequestAd(adFequency / 2f);
												}					
										});

										break;
								case AdState.SHOW_BANNER:
										CreateBannerView();

										AdMobPlugin.RequestBannerAd(this, testingMode, testingDeviceId, delegate(bool s) {							
												loadedAd = s;								
												if (!s) {
														state = (useChartboost ? AdState.SHOW_CHARTBOOST : AdState.SHOW_ADMOB);
														RequestAd(adFequency / 2f);														
												}					
										});

										break;
								case AdState.SHOW_CHARTBOOST:
										// A failed Chartboost request falls back to AdMob and
										// retries after 10 s.
										AdMobPlugin.RequestChartboostAd(this, delegate(bool s) {
												loadedAd = s;								
												if (!s) {		
														if (useAppleAds && !IsWeakHardware()) {
																state = AdState.SHOW_ADMOB;		
														} else {
																state = AdState.SHOW_ADMOB;	
														}
														RequestAd(10);																
												}			
										});

										break;
								case AdState.SHOW_IAD_FULLSCREEN:
										// A failed iAd request, fullscreen here or banner below,
										// falls back and retries after 10 s.
										AdMobPlugin.RequestiAdInterstitial(this, delegate(bool s) {
												loadedAd = s;								
												if (!s) {	
														state = AdState.SHOW_ADMOB;	
														RequestAd(10);																
												}			
										});

										break;
								case AdState.SHOW_IAD_BANNER:
										AdMobPlugin.RequestiAdBanner(this, delegate(bool s) {
												loadedAd = s;								
												if (!s) {	
														state = AdState.SHOW_BANNER;											
														RequestAd(10);																
												}			
										});
										break;
						}
				});
		}

		/// <summary>
		/// True for a loaded ad in any state other than SHOW_BANNER, which goes through ShowAds
		/// instead.
		/// </summary>
		public bool HasReadyAd() {
				if (!adsEnabled) return false;
				
				return state != AdState.SHOW_BANNER && loadedAd;
		}

		/// <summary>
		/// Uses the same test as HasReadyAd and returns true as soon as a show starts; loadedAd is
		/// cleared only when the plugin invokes the show callback.
		/// </summary>
		public bool ConsumeAd() {
				if (!adsEnabled) return false;
				
				if (state != AdState.SHOW_BANNER && loadedAd) {
						switch (state) {
								case AdState.SHOW_CHARTBOOST:
										AdMobPlugin.ShowChartboostAd(delegate (bool clicked) {
												loadedAd = false;
												if (useAppleAds && !IsWeakHardware()) {
														state = AdState.SHOW_ADMOB;		
												} else {
														state = AdState.SHOW_ADMOB;	
												}
												durationAdPlayback = -1;
												RequestAd(adFequency);
										});
										break;
								case AdState.SHOW_IAD_FULLSCREEN:
										AdMobPlugin.ShowiAdBanner(delegate (bool clicked) {
												loadedAd = false;
												state = AdState.SHOW_ADMOB;
												durationAdPlayback = -1;
												RequestAd(adFequency);
										});
										break;
								case AdState.SHOW_ADMOB:
										AdMobPlugin.ShowBannerView(delegate (bool clicked) {
												loadedAd = false;
												if (useBanners) {
														if (useAppleAds && !IsWeakHardware()) {
																state = AdState.SHOW_BANNER;				
														} else {
																state = AdState.SHOW_BANNER;	
														}								
												} else {
														state = (useChartboost ? AdState.SHOW_CHARTBOOST : AdState.SHOW_ADMOB);
												}
												durationAdPlayback = -1;
												RequestAd(adFequency);						
										});
										break;
						}				
						return true;
				}
				return false;
		}
}
